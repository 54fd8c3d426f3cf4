/// <summary>
/// A ring of reusable NStreams; each Get hands out the next one, so a stream stays valid until
/// the ring comes round to it again.
/// </summary>
public class NStreamPool
{
	NStream[] streams = new NStream[16];
	int next = 0;

	public NStream Get ()
	{
		if (streams [next] == null) {
			streams [next] = new NStream ();
		}
		NStream stream = streams [next];
		next = (next + 1) % streams.Length;
		return stream;
	}
}
