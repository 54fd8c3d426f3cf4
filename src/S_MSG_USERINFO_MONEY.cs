/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_USERINFO_MONEY
{
	public short type;
	public int gift;
	public int coin;
	public int money;
}
