/// <summary>
/// Base for packet-handling components; TCPMainSimple calls ReadPacket on every active instance,
/// and the default virtuals do nothing or return false.
/// </summary>
public class TCPPacket : UnityEngine.MonoBehaviour {
    protected ReadPackets rpacket = new ReadPackets();

    /**
 *	패킷 읽고 처리하기.
*/
    public virtual void ReadPacket(uint protocol, byte[] packet, uint length)
    {
    }
	
    public virtual void InitGame()
    {
        //Do Nothing
    }
	
    public virtual void CloseGame()
    {
        //Do Nothing
    }
	
    public virtual bool IsPlayerFull()
    {
        return false;
    } 
}
