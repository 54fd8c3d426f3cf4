/// <summary>
/// A packet session that hands each whole packet's body to a read callback.
/// </summary>
public class StreamPacketSession : PacketSession
{
	public delegate void FRead (byte[] buffer, int size);

	FRead readCallBack;

	public void SetReadCallBack (FRead callBack)
	{
		readCallBack = callBack;
	}

	public void OnReadSimple ()
	{
		Receive ();
		uint protocol, length;
		byte[] body;
		while (NextPacket (out protocol, out body, out length)) {
			if (readCallBack != null) {
				readCallBack (body, (int)length);
			}
		}
	}
}
