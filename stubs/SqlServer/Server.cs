// Stands in for Microsoft SQL Server (SqlServer.exe): listens on 127.0.0.1 and speaks the part of TDS 7.4 that
// Mono's System.Data.SqlClient uses (prelogin without encryption, login7, SQL batches, RPC, transaction manager
// requests, attention), handing the statements to SQLite (see Executor.cs). Any login is accepted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServer
{
	public static class Program
	{
		/// <summary>SqlServer.exe port database.db [script.sql ...]</summary>
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: SqlServer.exe <port> <sqlite database file> [script.sql ...]");
				return 2;
			}
			var server = new Server(int.Parse(args[0]), args[1], args.Skip(2).ToArray());
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port + ", database " + args[1]);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}

	/// <summary>The stand-in server: a SQLite database file, the scripts run at start (tables, views, procedures) and a TDS listener.</summary>
	public sealed class Server : IDisposable
	{
		readonly TcpListener _listener;
		readonly List<TcpClient> _clients = new List<TcpClient>();
		internal readonly Engine Engine;

		/// <summary>The port it listens on (a free one when 0 was asked for).</summary>
		public int Port { get; }

		public Server(int port, string databaseFile, params string[] scripts)
		{
			Engine = new Engine(databaseFile);
			foreach (string script in scripts)
			{
				Engine.RunScript(File.ReadAllText(script));
			}
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true }.Start();
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = _listener.AcceptTcpClient();
					lock (_clients) _clients.Add(client);
					new Thread(() => new Session(this, client).Run()) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }  // stopped before the first accept
		}

		public void Dispose()
		{
			_listener.Stop();
			lock (_clients)
			{
				foreach (TcpClient c in _clients) c.Close();
				_clients.Clear();
			}
		}

		/// <summary>One client connection: reads its messages and answers each.</summary>
		sealed class Session
		{
			readonly Server _server;
			readonly TcpClient _client;
			Stream _stream;
			int _packetSize = 4096;
			byte _packetId;

			public Session(Server server, TcpClient client) { _server = server; _client = client; }

			public void Run()
			{
				try
				{
					using (_client)
					using (var db = new Executor(_server.Engine))
					{
						_stream = _client.GetStream();
						while (true)
						{
							byte[] data = Read(out byte type, out byte status);
							if (data == null) break;
							// SQL Server keeps the open transaction when only the 0x10 bit (reset
							// without touching the transaction) is set, but this stub rolls it
							// back for either bit.
							if ((status & 0x18) != 0) db.Reset();
							var w = new TdsWriter();
							switch (type)
							{
								case 18: PreLogin(w); break;
								case 16: Login(new TdsReader(data), w); break;
								case 1:
									var r = new TdsReader(data);
									r.SkipAllHeaders();
									db.Batch(Encoding.Unicode.GetString(data, r.Pos, data.Length - r.Pos), w);
									break;
								case 3: db.Rpc(data, w); break;
								case 14: db.TransactionRequest(data, w); break;
								case 6: w.DoneToken(TdsWriter.Done, 0x20, 0, 0); break;
								default: w.Error(50000, "TDS message type " + type + " is not supported by the stand-in"); w.Finish(); break;
							}
							Send(w.ToArray());
							if (_nextPacketSize > 0) _packetSize = _nextPacketSize;
						}
					}
				}
				catch (IOException) { }
				catch (ObjectDisposedException) { }
				catch (Exception e) { Console.Error.WriteLine("SqlServer stand-in: " + e); }
				finally { lock (_server._clients) _server._clients.Remove(_client); }
			}

			byte[] Read(out byte type, out byte status)
			{
				type = 0; status = 0;
				var ms = new MemoryStream();
				var header = new byte[8];
				for (bool first = true; ; first = false)
				{
					if (!ReadFully(header, 8)) return null;
					if (first) { type = header[0]; status = header[1]; }
					int length = header[2] << 8 | header[3];
					var payload = new byte[length - 8];
					if (!ReadFully(payload, payload.Length)) return null;
					ms.Write(payload, 0, payload.Length);
					if ((header[1] & 1) != 0) return ms.ToArray();
				}
			}

			bool ReadFully(byte[] b, int n)
			{
				for (int off = 0; off < n;)
				{
					int k = _stream.Read(b, off, n - off);
					if (k <= 0) return false;
					off += k;
				}
				return true;
			}

			void Send(byte[] data)
			{
				int max = _packetSize - 8, off = 0;
				do
				{
					int n = Math.Min(max, data.Length - off);
					var packet = new byte[n + 8];
					packet[0] = 4;
					packet[1] = (byte)(off + n >= data.Length ? 1 : 0);
					packet[2] = (byte)((n + 8) >> 8); packet[3] = (byte)(n + 8);
					// Every session reports the same SPID here, whereas SQL Server gives each
					// session its own.
					packet[5] = 51;
					packet[6] = ++_packetId;
					Array.Copy(data, off, packet, 8, n);
					_stream.Write(packet, 0, packet.Length);
					off += n;
				} while (off < data.Length);
				_stream.Flush();
			}

			/// <summary>Prelogin answer: version, encryption not supported (the client needs Encrypt=false), no instance, no MARS.</summary>
			static void PreLogin(TdsWriter w)
			{
				byte[][] options = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
				int offset = options.Length * 5 + 1;
				for (int i = 0; i < options.Length; i++)
				{
					w.Write((byte)i);
					w.Write((byte)(offset >> 8)); w.Write((byte)offset);
					w.Write((byte)0); w.Write((byte)options[i].Length);
					offset += options[i].Length;
				}
				w.Write((byte)0xFF);
				foreach (byte[] o in options) w.Write(o);
			}

			/// <summary>Login7 answer: database, collation, login acknowledgement (TDS 7.4), packet size.</summary>
			void Login(TdsReader r, TdsWriter w)
			{
				r.Pos = 8;
				int size = r.Int();
				r.Pos = 68;
				int dbOffset = r.UShort(), dbLength = r.UShort();
				r.Pos = dbOffset;
				string database = dbLength > 0 ? r.Chars(dbLength) : "master";
				// The requested database is reported as current without any check, whereas SQL
				// Server refuses a login to a database it does not have (error 4060).
				w.EnvChange(1, database, "master");
				w.EnvChange(7, TdsType.Collation, new byte[0]);
				w.Token(0xAD, t =>
				{
					t.Write((byte)1);
					t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
					t.BVarChar("Microsoft SQL Server");
					t.Write(new byte[] { 11, 0, 0x0C, 0x38 });
				});
				int packetSize = size >= 512 && size <= 32767 ? size : 4096;
				w.EnvChange(4, packetSize.ToString(), _packetSize.ToString());
				w.DoneToken(TdsWriter.Done, 0, 0, 0);
				_nextPacketSize = packetSize;
			}

			int _nextPacketSize;
		}
	}
}
