using UnityEngine;
using System.Collections;

/// <summary>
/// Shows or hides the exit-related panels and, on exit, leaves the current room before loading the
/// lobby scene.
/// </summary>
public class UIExitPanel : MonoBehaviour {
	public GameObject mainPanel;
	public GameObject networkErrorPanel;
	public GameObject moneyLeakPanel;
	// Use this for initialization
	void Start () {
	}

	public void WindowOpen()
	{
		mainPanel.SetActive (true);
	}
	public void WindowClose()
	{
		mainPanel.SetActive (false);
	}
	public void NetworkErrorWindowOpen()
	{
		networkErrorPanel.SetActive (true);
	}
	public void MoneyLeakWindowOpen()
	{
		moneyLeakPanel.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void PressExit()
	{
		WindowClose ();
		Debug.Log ("Exit Press Exit");
		// Reserve flag 0 is sent as yeyak=0 in the room-out URL; PressReservedExit passes 1
		// instead.
		StartCoroutine(NextLevel("LobbyMain",0));
	}

	public void PressReservedExit()
	{
		WindowClose ();
		StartCoroutine(NextLevel("LobbyMain",1));
	}
	public void PressCancel()
	{
		WindowClose ();
	}
	IEnumerator NextStage(string levname)
	{
		// Runs SetLog once, then loads the scene without sending any room-out request.
		yield return StartCoroutine(SpinCodePack.Instance.SetLog());
		yield return Application.LoadLevelAsync(levname);
	}
	IEnumerator NextLevel(string name,int reserve)
	{
		// Calls SetLog up to five times and stops early once its error field reads 0; the exit
		// goes on either way.
		for(int i=0;i<5;i++){
			yield return StartCoroutine(SpinCodePack.Instance.SetLog());
			if(SpinCodePack.Instance.error == 0)
				break;
		}
		//나감
		NStream ns = WritePackets.WRITE_MSG_ROOMOUT_REQ (GameInfo.Instance.roomID);
		ClientSession.Instance.WritePacket (28u, ns.Packets, ns.PacketSize);
		string login_url = string.Format ("{0}?user_id={1}&room_id={2}&yeyak={3}",WWWLocated.Instance.roomOut,MyInfo.Instance.userID,GameInfo.Instance.roomID,reserve);
		Debug.Log (login_url);
		// Tries the room-out URL up to five times; only a body of exactly "1" ends the loop early.
		for(int i=0;i<5;i++){
			WWW www = new WWW (login_url);
			yield return www;
			if(www.error == null){
				if(www.text == "1"){
					GameInfo.Instance.roomID = -1;
					GameInfo.Instance.roomNum = -1;
					SpinCodePack.Instance.running = false;
					UUIRootWindow.Instance.ResetPanel();
					yield return Application.LoadLevelAsync(name);
					yield break;
				}
			}
		}
		// After five failed attempts, the same reset and scene load still run, so the player
		// reaches the target scene regardless.
		GameInfo.Instance.roomID = -1;
		GameInfo.Instance.roomNum = -1;
		SpinCodePack.Instance.running = false;
		UUIRootWindow.Instance.ResetPanel();
		yield return Application.LoadLevelAsync(name);
	}
}
