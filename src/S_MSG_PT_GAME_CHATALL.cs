/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_PT_GAME_CHATALL
{
	public string who;
	public string str;
	public byte[] channel;
	public short notice;
	public short flag;
}
