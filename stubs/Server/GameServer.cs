// Stands in for the game's server: the listener on 127.0.0.1 and the protocol of
// CallSeaWarServiceI (a frame is a BIO2 int length and one BIO2 map, as TcpChannel sends it).
//   request { -1: its name, -2: the session key, 0..n-1: its arguments }
//   reply   { -1: the handler's name, 0..n-1: the handler's messages as toMap(), last: ReturnStatus }
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using BIO2;
using ServiceClientBuilder;

namespace Server
{
	/// <summary>
	/// Listens on 127.0.0.1 and answers every request of a connection once, in order, from the
	/// players the Service keeps in memory. Each request is a public method of Service with the
	/// request's name and arguments (a Player first when it needs a session); it gives the messages
	/// of the reply handler of the same name in CallSeaWarServiceI, or throws a Refusal.
	/// </summary>
	public class GameServer
	{
		readonly TcpListener listener;
		readonly Service service = new Service();
		readonly List<TcpClient> clients = new List<TcpClient>();

		/// <summary>
		/// The port it listens on (the one given, or the free one it got for 0).
		/// </summary>
		public readonly int port;

		GameServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		/// <summary>
		/// Starts listening on 127.0.0.1:port (0: a free port, see port) with no players yet; new
		/// accounts start the guide, or past it (veterans).
		/// </summary>
		public static GameServer start(int port, bool veterans = false)
		{
			GameServer server = new GameServer(port);
			server.service.veterans = veterans;
			Thread accepting = new Thread(server.accept);
			accepting.IsBackground = true;
			accepting.Start();
			return server;
		}

		/// <summary>
		/// Stops listening and closes every connection.
		/// </summary>
		public void stop()
		{
			listener.Stop();
			lock (clients) {
				foreach (TcpClient c in clients)
					c.Close();
				clients.Clear();
			}
		}

		void accept()
		{
			try {
				while (true) {
					TcpClient client = listener.AcceptTcpClient();
					client.NoDelay = true;
					lock (clients)
						clients.Add(client);
					Thread serving = new Thread(() => serve(client));
					serving.IsBackground = true;
					serving.Start();
				}
			} catch (SocketException) {
				// stop() ended the listener.
			} catch (ObjectDisposedException) {
			}
		}

		void serve(TcpClient client)
		{
			try {
				Stream s = client.GetStream();
				Hashtable request;
				while ((request = readFrame(s) as Hashtable) != null) {
					Hashtable reply = answer(request);
					if (reply != null)
						writeFrame(s, reply);
				}
			} catch (IOException) {
				// The client went away.
			} catch (ObjectDisposedException) {
			} finally {
				client.Close();
				lock (clients)
					clients.Remove(client);
			}
		}

		// One whole frame, or null when the connection ends between frames.
		static object readFrame(Stream s)
		{
			byte[] head = readFully(s, 1);
			if (head == null)
				return null;
			Ref rf = new Ref();
			int length = B2InputStream.readInt(head, rf);
			if (rf.val > 0)
				length = B2InputStream.byte2Int(readFully(s, rf.val) ?? throw new IOException("cut frame"), rf);
			byte[] payload = readFully(s, length) ?? throw new IOException("cut frame");
			return B2InputStream.readObject(new MemoryStream(payload));
		}

		static byte[] readFully(Stream s, int count)
		{
			byte[] b = new byte[count];
			for (int got = 0; got < count; ) {
				int n = s.Read(b, got, count - got);
				if (n <= 0)
					return null;
				got += n;
			}
			return b;
		}

		static void writeFrame(Stream s, Hashtable frame)
		{
			MemoryStream payload = new MemoryStream();
			B2OutputStream.writeObject(payload, frame);
			MemoryStream whole = new MemoryStream();
			B2OutputStream.writeInt(whole, (int)payload.Length);
			payload.WriteTo(whole);
			whole.WriteTo(s);
		}

		/// <summary>
		/// The reply to one request: its handler's messages on success, only the ReturnStatus when
		/// it was refused. Null for a request whose reply the client has no handler for.
		/// </summary>
		Hashtable answer(Hashtable request)
		{
			string name = request[-1] as string;
			MethodInfo handler = string.IsNullOrEmpty(name) ? null
				: typeof(CallSeaWarServiceI).GetMethod("on" + char.ToUpperInvariant(name[0]) + name.Substring(1));
			if (handler == null) {
				Console.WriteLine("no reply handler for request " + name);
				return null;
			}
			int slots = handler.GetParameters().Length;
			NewMap reply = new NewMap();
			reply[-1] = handler.Name;
			ReturnStatus status = new ReturnStatus();
			MethodInfo method = typeof(Service).GetMethod(name);
			lock (service) {
				try {
					if (method == null)
						throw new Refusal(-1, "unknown request " + name);
					object[] messages = (object[])method.Invoke(service, BindingFlags.DoNotWrapExceptions, null,
						arguments(method, request), null);
					for (int i = 0; i < slots - 1; i++)
						reply[i] = messages[i] == null ? null : messages[i].GetType().GetMethod("toMap").Invoke(messages[i], null);
				} catch (Refusal r) {
					status.succ = r.succ;
					status.msg = r.Message;
				} catch (Exception e) {
					// A fault of the stand-in's own still gets its reply.
					Console.WriteLine(e);
					status.succ = -1;
					status.msg = e.Message;
				}
			}
			reply[slots - 1] = status.toMap();
			Console.WriteLine(name + " -> " + status.succ + (status.succ == 0 ? "" : " " + status.msg));
			return reply;
		}

		// The request's arguments as the method's parameters: the session's player first where it
		// asks for one, then ints, longs, bools and strings as they came and messages parsed.
		object[] arguments(MethodInfo method, Hashtable request)
		{
			ParameterInfo[] ps = method.GetParameters();
			object[] args = new object[ps.Length];
			int first = 0;
			if (ps.Length > 0 && ps[0].ParameterType == typeof(Player)) {
				args[0] = service.session(Convert.ToInt32(request[-2]));
				first = 1;
			}
			for (int i = first; i < ps.Length; i++) {
				Type t = ps[i].ParameterType;
				object v = request[i - first];
				if (t == typeof(string))
					args[i] = Convert.ToString(v);
				else if (t.IsPrimitive)
					args[i] = Convert.ChangeType(v ?? Activator.CreateInstance(t), t);
				else
					args[i] = t.GetMethod("parse").Invoke(null, new object[] { v as Hashtable })
						?? throw new Refusal(-1, "no " + t.Name + " in " + method.Name);
			}
			return args;
		}
	}
}
