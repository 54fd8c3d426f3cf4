/// <summary>
/// Fields of one message, in the order WritePackets writes them.
/// </summary>
public class S_MSG_ROOMIN_ANS
{
	public byte result;
	public int roomSeq;
}
