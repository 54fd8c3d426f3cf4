using System.Net.Sockets;
using UnityEngine;

public class StreamMain : MonoBehaviour
{
    public WebcamTex webTex;
    private bool connectError;
    private int connectedError;
    private byte[] buffer = new byte[10];
    private float heartTimer;
    // Use this for initialization
    private void Start()
    {
        string ip = "127.0.0.1";
        int port = 3000;

        if (!StreamClientSession.Instance.ConnectToServer(ip, port, false))
        {
            connectError = true;
        }
        else
        {
            StreamClientSession.Instance.SetReadCallBack(new StreamPacketSession.FRead(webTex.OnRead));
            NStream stream = new NStream();
            // The stream writes straight into buffer, so the Int16 0 written here is also what the
            // heartbeat later sends as its two bytes.
            stream.Packets = buffer;

            stream.WriteInt16(0);
            StreamClientSession.Instance.WritePacket(12, stream.Packets, (uint)stream.Position);
        }
    }

    private void OnApplicationQuit()
    {
        StreamClientSession.Instance.DisConnect();
    }

    private void FixedUpdate()
    {
        StreamClientSession.Instance.OnReadSimple();
        ToHeartBeat();
    }

    private void ToHeartBeat()
    {
        heartTimer += Time.deltaTime;

        // In FixedUpdate, deltaTime is the fixed step; at the default 0.02 the timer passes 3.0
        // after about 150 steps.
        if (heartTimer > 3.0f)
        {
            StreamClientSession.Instance.WritePacket(30, buffer, 2);
            heartTimer = 0.0f;
        }
    }

    private void OnGUI()
    {
        if (connectError)
        {
            int w = Screen.width / 2 - 100;
            int h = Screen.height / 2 - 50;

            GUI.BeginGroup(new Rect(w, h, 200, 100));
            GUI.Box(new Rect(0, 0, 200, 100), string.Empty);

            GUI.Label(new Rect(20, 20, 180, 50), "Not Connect To Server");

            if (GUI.Button(new Rect(60, 60, 80, 25), "OK"))
            {
                Application.Quit();
            }

            GUI.EndGroup();
        }
    }
}
