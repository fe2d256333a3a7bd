using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using BIO2;
using UnityEngine;

/// <summary>
/// The game's TCP connection. A frame is a BIO2 int holding the payload's length, then the payload:
/// one BIO2 object. Requests are written on the caller's thread; a background thread reads whole
/// frames, decodes them and queues them for the main thread, which takes them with receive().
/// Nothing here throws at the caller: a failed or lost connection is logged.
/// </summary>
public class TcpChannel
{
	TcpClient client;
	Stream stream;
	// Decoded replies, and an IOException where the connection was lost; also the lock of the
	// connection's state.
	readonly Queue<object> received = new Queue<object>();
	readonly object writing = new object();
	// Bumped by every connect and close, so a reader of an old connection queues nothing more.
	int generation;

	/// <summary>
	/// Closes any connection, then connects to host:port and starts reading. False when it fails.
	/// </summary>
	public bool connect(string host, int port)
	{
		close();
		TcpClient c = new TcpClient();
		try {
			c.NoDelay = true;
			if (!c.ConnectAsync(host, port).Wait(10000))
				throw new IOException("connect timed out");
		} catch (Exception e) {
			c.Close();
			Debug.LogWarning("TcpChannel: connect " + host + ":" + port + ": " + e.GetBaseException().Message);
			return false;
		}
		lock (received) {
			client = c;
			stream = c.GetStream();
			int gen = generation;
			Stream s = stream;
			Thread reader = new Thread(() => read(s, gen));
			reader.IsBackground = true;
			reader.Start();
		}
		return true;
	}

	/// <summary>
	/// Ends the connection and drops every reply not taken yet; nothing more arrives.
	/// </summary>
	public void close()
	{
		lock (received) {
			generation++;
			received.Clear();
			stream = null;
			if (client != null)
				client.Close();
			client = null;
		}
	}

	/// <summary>
	/// Writes one frame. While there is no connection the frame is dropped.
	/// </summary>
	public void send(object frame)
	{
		Stream s;
		int gen;
		lock (received) {
			s = stream;
			gen = generation;
		}
		if (s == null)
			return;
		MemoryStream payload = new MemoryStream();
		B2OutputStream.writeObject(payload, frame);
		MemoryStream whole = new MemoryStream();
		B2OutputStream.writeInt(whole, (int)payload.Length);
		payload.WriteTo(whole);
		// Writes have their own lock, so a slow write never holds up the reader.
		lock (writing) {
			try {
				whole.WriteTo(s);
			} catch (Exception e) {
				lock (received) {
					lost(gen, e);
				}
			}
		}
	}

	/// <summary>
	/// The next reply (a decoded BIO2 object) in order of arrival, an IOException where the
	/// connection was lost, or null when nothing is waiting.
	/// </summary>
	public object receive()
	{
		lock (received) {
			return received.Count > 0 ? received.Dequeue() : null;
		}
	}

	// The reader thread: whole frames only, since B2InputStream reads a buffered payload.
	void read(Stream s, int gen)
	{
		try {
			while (true) {
				Ref rf = new Ref();
				int length = B2InputStream.readInt(readFully(s, 1), rf);
				if (rf.val > 0)
					length = B2InputStream.byte2Int(readFully(s, rf.val), rf);
				if (length < 0 || length > B2InputStream.maxLength)
					throw new IOException("bad frame length " + length);
				object reply = B2InputStream.readObject(new MemoryStream(readFully(s, length)));
				lock (received) {
					if (gen != generation)
						return;
					received.Enqueue(reply);
				}
			}
		} catch (Exception e) {
			lock (received) {
				lost(gen, e);
			}
		}
	}

	static byte[] readFully(Stream s, int count)
	{
		byte[] b = new byte[count];
		for (int got = 0; got < count; ) {
			int n = s.Read(b, got, count - got);
			if (n <= 0)
				throw new IOException("connection closed by the server");
			got += n;
		}
		return b;
	}

	// Called under the lock: a live connection that broke is closed and its loss queued.
	void lost(int gen, Exception e)
	{
		if (gen != generation)
			return;
		generation++;
		stream = null;
		client.Close();
		client = null;
		IOException why = e as IOException ?? new IOException(e.Message, e);
		Debug.LogWarning("TcpChannel: " + why.Message);
		received.Enqueue(why);
	}
}
