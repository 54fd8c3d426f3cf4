/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_PT_GAME_CHAT2
{
	public string who;
	public string str;
	public short flag;
	public short chanel;
	public short room;
	public string sendnick;
	public short notice;
}
