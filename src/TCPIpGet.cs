/*
 * Forces a 1280x768 window, then fetches the server address over HTTP from WWWLocated.Instance.IP.
 * It loads nextLevel only if the request succeeds; on error it logs and stays in this scene.
 */
using System.Collections;
using UnityEngine;

public class TCPIpGet : MonoBehaviour {

    public string nextLevel;
	// Use this for initialization
	void Start () {
        Screen.SetResolution(1280, 768, false);
        StartCoroutine(this.IGetIP());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public IEnumerator IGetIP()
    {
        UnityEngine.WWW www = new UnityEngine.WWW(WWWLocated.Instance.IP);
        
        UnityEngine.Debug.Log("GetIPsxxxx:("+WWWLocated.Instance.IP+")");
        yield return www;
        UnityEngine.Debug.Log(",,,,,,,,,,,");
        if (www.error == null)
        {
            // 결과 저장
            ajaxIP = www.text;
            UnityEngine.Debug.Log("GetIP:("+ajaxIP+")");
            Application.LoadLevelAsync(nextLevel);
        }

        UnityEngine.Debug.Log("error:?"+www.error);
    }

    /// <summary>
    /// Static, so the address survives the level load; ConnectToServer copies it into each enabled
    /// IPList.
    /// </summary>
    public static string ajaxIP = string.Empty;
}
