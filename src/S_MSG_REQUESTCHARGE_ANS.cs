/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_REQUESTCHARGE_ANS
{
	public byte result;
	public string userid;
	public int coin;
	public int gift;
	public int money;
}
