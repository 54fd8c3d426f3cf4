/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_TURNSTART_ANS
{
	public byte result;
	public byte[] rell;
	public int gift;
	public int coin;
	public int money;
	public int pool;
	public int thisPool;
	public short eventmode;
	public int score;
	public short cherry2EventAbandon;
	public short bellEventAbandon;
	public byte[] eventOn;
	public byte[] eventCount;
}
