using System.Collections;
using UnityEngine;

public class TcpNetError : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // This scene closes the connection and quits after 3 seconds; Escape quits sooner but
        // skips the disconnect.
        StartCoroutine(WaitQuit());
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    private IEnumerator WaitQuit()
    {
        yield return new WaitForSeconds(3.0f);

        ClientSession.Instance.DisConnect();
        Application.Quit();
    }
}
