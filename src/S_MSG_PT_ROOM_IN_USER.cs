/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_PT_ROOM_IN_USER
{
	public short chan;
	public short roomnum;
	public string userid;
	public string usernick;
	public short flag;
}
