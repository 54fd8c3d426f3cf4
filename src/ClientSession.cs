/// <summary>
/// The connection to the game server; each whole packet read is left in outProtocol, outData and
/// outPacketLength.
/// </summary>
public class ClientSession : PacketSession
{
	public static readonly ClientSession Instance = new ClientSession ();

	public uint outProtocol;
	public byte[] outData;
	public uint outPacketLength;

	public bool ConnectWithTimeout (string ip, int port, int timeout, bool noDelay)
	{
		return Connect (ip, port, timeout, noDelay);
	}

	public void OnRead ()
	{
		Receive ();
	}

	public bool ReadPacketProtocol ()
	{
		return NextPacket (out outProtocol, out outData, out outPacketLength);
	}
}
