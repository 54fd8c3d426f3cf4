/*
 * Owns the game-server TCP link through the ClientSession singleton. Start connects using the
 * address TCPIpGet fetched. While connected, each FixedUpdate polls the socket, passes any
 * completed packet to every active TCPPacket component, and sends a connection check every three
 * seconds. Each connected step stamps startDate, so regaining focus more than 50 seconds after the
 * last step flags a session error. The first quit request is cancelled so IRoomExit can leave the
 * room, log out and disconnect before quitting for real.
 */
using System.Collections;
using System.Net.Sockets;
using UnityEngine;



public class TCPMainSimple : MonoBehaviour
{
    private bool connected;
    public bool Connected
    { get { return connected; } }
    private bool connectError;
	private int receiveCount;
    public int connectPass = 9162;
    /// <summary>
    /// Starts above the 3-second threshold, so the first connected FixedUpdate sends a check at
    /// once instead of waiting three seconds.
    /// </summary>
    private float heartBeatTime = 10f;
    private byte[] lbuffer = new byte[2];
    private bool timeCheck;
    private System.DateTime startDate;
	private bool allowQuit;

	/// <summary>
	/// Measures the time since the last connected FixedUpdate. Returning after 65 seconds, for
	/// example, gives a span over 50 and calls SetError(0), which DisConnectUI turns into the
	/// NetError scene. Focus events before the first connected step are ignored.
	/// </summary>
	private void OnApplicationFocus(bool focusStatus)
	{
        if (timeCheck)
        {
            System.DateTime endDate = System.DateTime.Now;

            System.TimeSpan span = endDate - startDate;

            if( span.TotalSeconds > 50)
            {
                ClientSession.Instance.SetError(0);
            }

            UnityEngine.Debug.Log("TimeSpna:" + span.Seconds);
        }
	}

    /// <summary>
    /// Cancels the quit until IRoomExit has set allowQuit and calls Application.Quit again; that
    /// second request is not cancelled.
    /// </summary>
    private void OnApplicationQuit()
    {
        StartCoroutine(IRoomExit());

        if( !allowQuit )
            Application.CancelQuit();
    }

    private void CheckCRC1234()
    {
        int d = 0;
        for (int i = 0; i < 100; i++)
        {
            d = i;
            if (i == 10)
            {
                return;
            }
        }
        
    }

    public IEnumerator IRoomExit()
    {
        yield return new WaitForSeconds(0.5f);

        // A negative roomID means no room. Otherwise the log call and the room-out request are
        // each tried up to five times, stopping at the first success: error 0, or a response body
        // of exactly "1".
        if (GameInfo.Instance.roomID >= 0)
        {
            for (int i = 0; i < 5; i++)
            {
                yield return StartCoroutine(SpinCodePack.Instance.SetLog(null, 0, 0, 0, string.Empty));

                if (SpinCodePack.Instance.error == 0)
                {
                    break;
                }
            }

            string login_url = string.Format("{0}?user_id={1}&room_id={2}&yeyak=0", WWWLocated.Instance.roomOut, MyInfo.Instance.userID, GameInfo.Instance.roomID);
            UnityEngine.Debug.Log(login_url);
            for (int i = 0; i < 5; i++)
            {
                WWW www = new WWW(login_url);
                yield return www;

                if (www.error == null && www.text=="1")
                {
                    // Only a confirmed room-out clears the room ids; after five failures they are
                    // kept and logout runs anyway.
                    GameInfo.Instance.roomID = -1;
					GameInfo.Instance.roomNum = -1;
                    break;
                }
            }
        }
        UnityEngine.Debug.Log("CancelQuit");
		// The logout request is sent once and its result is not checked; disconnect and quit
		// follow in every case.
		string loginurl = string.Format("{0}?user_id={1}", WWWLocated.Instance.logout, MyInfo.Instance.userID); 
        UnityEngine.Debug.Log(loginurl);
        WWW www2 = new WWW(loginurl);
        yield return www2;

        ClientSession.Instance.DisConnect();

		allowQuit = true;
		Application.Quit();
    }
    // Use this for initialization
    private void Start() { ConnectToServer(); }

    public bool ConnectToServer()
    {
        GameObject globalObjcet = GameObject.Find("Global");
        // Keeps the Global object alive across the scene loads that follow, including the NetError
        // load below.
        DontDestroyOnLoad(globalObjcet);

        connected = false;
        connectError = false;

        var iplist = GetComponents<IPList>();
		
        foreach (var val in iplist)
        {
            if (val.use)
            {
                // Every enabled entry gets the same fetched address, so the entries differ only in
                // port.
                val.ip = TCPIpGet.ajaxIP;
                UnityEngine.Debug.Log("Connect attempt:" + val.ip);
                try
                {
                    // A false return, a timeout or a socket exception moves on to the next entry;
                    // any other exception leaves the method.
                    if(ClientSession.Instance.ConnectWithTimeout(val.ip, val.port, 5000, false))
                    { 
                        GameInfo.Instance.heartBeatOn = false;
                        connected = true; 
                        break;
                    }

                }
                catch (System.TimeoutException)
                {
                    UnityEngine.Debug.Log("Coonection Timeout Error");
                }
                catch (System.Net.Sockets.SocketException)
                {
                    UnityEngine.Debug.Log("Coonection Socket Exception Error");
                }
            }    
        }

        // With no successful entry, NetError is loaded; a failed entry alone loads nothing, so a
        // later entry can still connect.
        if (!connected)
        {
            connectError = true;
            StartCoroutine(NextLevel("NetError"));
			return false;
        }

        // heartBeatOn is always true after a successful connect, because the false set inside the
        // loop is overwritten here.
        GameInfo.Instance.heartBeatOn = true;
        UnityEngine.Debug.Log("Connect Success!");
		return true;
    }

    public void DisConnect()
    {
        connected = false;
        ClientSession.Instance.DisConnect();
    }
    // Update is called once per frame
    private void FixedUpdate()
    {
        
        if (!connected)
            return;
       
        ClientSession.Instance.OnRead();

        if (ClientSession.Instance.ReadPacketProtocol())
        {
            // Every active TCPPacket receives every packet and must filter by protocol itself; the
            // object search runs on each step that completes a packet.
            var handlist = FindObjectsOfType(typeof(TCPPacket)) as TCPPacket[];
            foreach (var val in handlist)
            {
                val.ReadPacket(ClientSession.Instance.outProtocol, ClientSession.Instance.outData, ClientSession.Instance.outPacketLength);
            }
        }
        // Stamped on every connected step, whether or not a packet arrived, so OnApplicationFocus
        // measures the time since the last step.
        startDate = System.DateTime.Now;
        timeCheck = true; //패킷이 한번이라도 왔으면 바로 체크 되게 한다.
        
        if (connected)
        {
            heartBeatTime += Time.deltaTime;

            if (heartBeatTime > 3.0f)
            {   // 그동안 한번도 안온거 같다. 일단 체크해보자.
                // The 97 passed to WritePacket matches the Protocols value that
                // WRITE_MSG_CON_CHECK_REQ sets.
                NStream stream = WritePackets.WRITE_MSG_CON_CHECK_REQ(0);
                ClientSession.Instance.WritePacket(97, stream.Packets, stream.PacketSize);
                heartBeatTime = 0.0f; //몇초간 받지 못했는지 확인용.

                // receiveCount counts consecutive checks sent while heartBeatOn is still true; the
                // first check that finds it false resets the count to zero.
                if (GameInfo.Instance.heartBeatOn)
                {	// 접속 중
				    receiveCount++;
                }
                else
                { // 받았으면 다시 리셋시켜준다.
                    receiveCount = 0;
                }
            }
        }
    }

    private IEnumerator NextLevel(string levname)
    {
        yield return Application.LoadLevelAsync(levname);
    }

    private void OnGUI()
    {
    }
}
