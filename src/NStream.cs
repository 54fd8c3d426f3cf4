/*
 * Serializes a packet body into a fixed 1024-byte buffer: each write puts its value at Position
 * and advances it, so PacketSize is the count of bytes written so far. Reset rewinds Position and
 * Protocols for reuse but leaves the old bytes in place.
 */
using System;
using System.Buffers.Binary;
using System.Text;

/// <summary>
/// A packet body being written: little-endian values at Position into Packets. Strings take a
/// fixed width, zero-padded or cut.
/// </summary>
public class NStream
{
	public uint Protocols;
	public byte[] Packets = new byte[1024];
	public int Position;

	public uint PacketSize
	{
		get { return (uint)Position; }
	}

	public void Reset ()
	{
		Protocols = 0;
		Position = 0;
	}

	public void WriteByte (byte value)
	{
		Packets [Position++] = value;
	}

	public void WriteInt16 (short value)
	{
		BinaryPrimitives.WriteInt16LittleEndian (Packets.AsSpan (Position), value);
		Position += 2;
	}

	public void WriteInt32 (int value)
	{
		BinaryPrimitives.WriteInt32LittleEndian (Packets.AsSpan (Position), value);
		Position += 4;
	}

	public void WriteBytes (byte[] a, int count)
	{
		Array.Copy (a, 0, Packets, Position, count);
		Position += count;
	}

	public void WriteString (string s, int width)
	{
		byte[] bytes = Encoding.UTF8.GetBytes (s ?? string.Empty);
		// Clearing the whole width first is what zero-pads a short string: "ab" with width 5 gives
		// 61 62 00 00 00. A longer string is cut at width bytes, which can fall inside a
		// multi-byte UTF-8 character.
		Array.Clear (Packets, Position, width);
		Array.Copy (bytes, 0, Packets, Position, Math.Min (bytes.Length, width));
		Position += width;
	}
}
