/// <summary>
/// The reader TCPPacket holds for incoming packets; no member of it is used yet.
/// </summary>
public class ReadPackets
{
}
