/*
 * Checks the shared ClientSession for an error on every GUI pass and loads the NetError scene once
 * when it finds one. When windowOpen2 is set, it also dims the whole screen and shows a centered
 * modal; its button, or a three-second timer, quits the application. The start flag is shared by
 * both paths, so whichever coroutine starts first stops the other from starting.
 */
using System.Collections;
using UnityEngine;

public class DisConnectUI : MonoBehaviour {

	public GUISkin skin;
	
	private bool windowOpen2;
	
	private Rect windowRect2;

    private bool start;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
        // OnGUI runs several times per frame, so start keeps the scene load from being queued more
        // than once.
        if (ClientSession.Instance.GetError() && !start)
        {
            StartCoroutine(NextStage());
            start = true;
        }

        if ( windowOpen2 == true )
        {
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

            int w = 500;
            int h = 400;

            // Centers the 500x400 window; on a 1280x768 screen, x = 640 - 250 = 390 and y = 384 -
            // 200 = 184.
            int x = Screen.width / 2 - w / 2;
            int y = Screen.height / 2 - h / 2;

            windowRect2 = new Rect(x, y, w, h);
            windowRect2 = GUI.Window(1, windowRect2, CreateErrorWindow, "");
        }    
    }

    private IEnumerator NextStage()
    {
        yield return Application.LoadLevelAsync("NetError");
    }
	
	void CreateErrorWindow (int windowID)
	{
		int depthBackup = GUI.depth;
		GUI.depth = -100;
				
		GUIStyle label = skin.FindStyle("MidText");
		
		string labelText = "네트웍 상태가 좋지않아\n서버와의 접속이 끊겼습니다..\n재접속 해주십시요..";
		int height = 40;
		GUI.Label(new Rect(20, height + 40, windowRect2.width - 20, 80), labelText, label);
		
		GUIStyle btn = skin.FindStyle("BigButton");
		
		// The 140-wide button starts at x-70, so it is centered, and its top is 100 above the
		// window bottom (300 for a 400-high window).
		int x = (int)windowRect2.width/2;
		int y = (int)windowRect2.height - 100;
		
		if (GUI.Button(new Rect(x-70, y, 140, 60), "확인", btn))
		{
			Application.Quit();
		}
		
		GUI.depth = depthBackup;

        // If the error path in OnGUI has already set start, the automatic three-second quit is
        // never started.
        if (!start)
        {
            StartCoroutine(QuitMsg());
            start = true;
        }
	}

    private IEnumerator QuitMsg()
    {
        yield return new WaitForSeconds(3.0f);
        Application.Quit();
    }
}
