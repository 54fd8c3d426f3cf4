using System;
using System.Buffers.Binary;
using System.Net.Sockets;

/// <summary>
/// One TCP connection in the framing both servers use: [UInt16 body size][UInt16 protocol], then
/// the body, little-endian. Reads never block; a connection that the peer closes, or a read or
/// write that fails, sets the error.
/// </summary>
public class PacketSession
{
	Socket socket;
	byte[] received = new byte[65536 + 4];
	int count = 0;
	bool error = false;

	/// <summary>
	/// Throws TimeoutException when not connected within timeout ms, SocketException when refused.
	/// </summary>
	protected bool Connect (string ip, int port, int timeout, bool noDelay)
	{
		DisConnect ();
		Socket s = new Socket (AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		IAsyncResult ar = s.BeginConnect (ip, port, null, null);
		if (!ar.AsyncWaitHandle.WaitOne (timeout)) {
			s.Close ();
			throw new TimeoutException ("connect to " + ip + ":" + port);
		}
		try {
			s.EndConnect (ar);
		} catch (SocketException) {
			s.Close ();
			throw;
		}
		s.NoDelay = noDelay;
		socket = s;
		count = 0;
		error = false;
		return true;
	}

	public void DisConnect ()
	{
		if (socket != null) {
			socket.Close ();
			socket = null;
		}
		count = 0;
	}

	public void SetError (int code)
	{
		error = true;
	}

	public bool GetError ()
	{
		return error;
	}

	void Lost ()
	{
		SetError (-1);
		DisConnect ();
	}

	public void WritePacket (uint protocol, byte[] body, uint size)
	{
		if (socket == null) {
			return;
		}
		byte[] packet = new byte[4 + size];
		BinaryPrimitives.WriteUInt16LittleEndian (packet, (ushort)size);
		BinaryPrimitives.WriteUInt16LittleEndian (packet.AsSpan (2), (ushort)protocol);
		Array.Copy (body, 0, packet, 4, size);
		try {
			socket.Send (packet);
		} catch (SocketException) {
			Lost ();
		}
	}

	/// <summary>
	/// Takes whatever has arrived, without waiting for more.
	/// </summary>
	protected void Receive ()
	{
		if (socket == null) {
			return;
		}
		try {
			while (socket.Available > 0 && count < received.Length) {
				count += socket.Receive (received, count, received.Length - count, SocketFlags.None);
			}
			if (socket.Poll (0, SelectMode.SelectRead) && socket.Available == 0) {
				Lost ();
			}
		} catch (SocketException) {
			Lost ();
		}
	}

	/// <summary>
	/// Cuts the next whole packet off what has arrived; false while it is not all there.
	/// </summary>
	protected bool NextPacket (out uint protocol, out byte[] body, out uint length)
	{
		protocol = 0;
		body = null;
		length = 0;
		if (count < 4) {
			return false;
		}
		int size = BinaryPrimitives.ReadUInt16LittleEndian (received);
		if (count < 4 + size) {
			return false;
		}
		protocol = BinaryPrimitives.ReadUInt16LittleEndian (received.AsSpan (2));
		body = new byte[size];
		Array.Copy (received, 4, body, 0, size);
		length = (uint)size;
		count -= 4 + size;
		Array.Copy (received, 4 + size, received, 0, count);
		return true;
	}
}
