using System;
using System.Net.Sockets;

/// <summary>
/// The connection to the camera stream server.
/// </summary>
public class StreamClientSession : StreamPacketSession
{
	public static readonly StreamClientSession Instance = new StreamClientSession ();

	/// <summary>
	/// False when the server can't be reached.
	/// </summary>
	public bool ConnectToServer (string ip, int port, bool noDelay)
	{
		try {
			return Connect (ip, port, 5000, noDelay);
		} catch (Exception e) when (e is SocketException || e is TimeoutException) {
			UnityEngine.Debug.Log ("Stream connect error: " + e.Message);
			return false;
		}
	}
}
