/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_TURNSTART_REQ
{
	public string roomNo;
	public short bet;
	public short coin;
	public short step;
	public byte[] hold;
	public byte[] linebet;
}
