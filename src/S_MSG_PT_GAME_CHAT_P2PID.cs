/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_PT_GAME_CHAT_P2PID
{
	public string sendnick;
	public short p2pid;
}
