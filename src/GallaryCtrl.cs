/*
 * Runs a gallery screen once: later launches go straight to the TCPGetIP scene, while the first
 * asks a server URL whether to skip, wires each thumbnail button to open an enlarged view and
 * marks the gallery as seen.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;

public class GallaryCtrl : MonoBehaviour
{
	public GameObject mainPanel;
	public GameObject dlgPanel;
	public Transform imgRoot;

	public Image dlgView;

	// Use this for initialization
	void Start ()
	{
		if (PlayerPrefs.HasKey ("GallaryDone")) {
			Application.LoadLevel ("TCPGetIP");
			return;
		}

		StartCoroutine (IGetIsBB ());

		foreach (Transform rs in imgRoot) {
			var but = rs.GetComponent<Button> ();
			// Each pass declares its own but, so each listener opens the thumbnail that was
			// clicked.
			but.onClick.AddListener (() => {
				PressView (but.gameObject);
			});
		}

		// Saved before the server replies, so the next launch skips the gallery whatever the reply
		// was.
		PlayerPrefs.SetString ("GallaryDone", "done");
	}

	public void PressView (GameObject go)
	{
		dlgPanel.SetActive (true);
		dlgView.sprite = go.GetComponent<Image> ().sprite;
	}

	public void PressViewClose ()
	{
		dlgPanel.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator IGetIsBB ()
	{
		var login_url = string.Format ("{0}", WWWLocated.Instance.isBB);
		WWW www = new WWW (login_url);
		yield return www;

		Debug.Log ("IP:" + login_url);

		// On a request error the gallery shows, as for any reply but "1".
		if (www.error == null) {
			if (www.text == "1") {
				Application.LoadLevel ("TCPGetIP");
			} else {
				mainPanel.SetActive (true);
			}
		} else {
			mainPanel.SetActive (true);
		}
	}

}
