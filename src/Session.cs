/// <summary>
/// What the packet code shares: the pool that WritePackets takes its streams from.
/// </summary>
public class Session
{
	public static readonly Session Instance = new Session ();

	public NStreamPool nPool = new NStreamPool ();
}
