using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using HibernatingRhinos.Profiler.BackEnd.Bridge;
using Newtonsoft.Json.Linq;

namespace HibernatingRhinos.Profiler.BackEnd
{
	/// <summary>
	/// Listens for profiled applications on a local port. Each connection sends one JSON event a
	/// line: SessionOpened, Statement or SessionClosed.
	/// </summary>
	public class BackendBridge : IBackendBridge, IDisposable
	{
		private readonly List<TcpClient> clients = new List<TcpClient>();
		private TcpListener listener;

		public BackendBridge(ProfilerConfiguration configuration)
		{
			Notifications = new Notifications(configuration);
		}

		public Notifications Notifications { get; private set; }

		/// <summary>
		/// Throws a SocketException when the port cannot be opened.
		/// </summary>
		public void Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			new Thread(AcceptClients) { IsBackground = true }.Start();
		}

		private void AcceptClients()
		{
			try
			{
				while (true)
				{
					var client = listener.AcceptTcpClient();
					lock (clients)
						clients.Add(client);
					new Thread(() => Read(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException)
			{
				// the listener was stopped
			}
			catch (ObjectDisposedException)
			{
				// the listener was stopped before it accepted again
			}
		}

		private void Read(TcpClient client)
		{
			try
			{
				using (var reader = new StreamReader(client.GetStream()))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						if (line.Trim().Length > 0)
							Handle(JObject.Parse(line));
					}
				}
			}
			catch (Exception)
			{
				// a broken stream or a malformed event ends this connection, not the profiler
			}
			finally
			{
				lock (clients)
					clients.Remove(client);
				client.Close();
			}
		}

		private void Handle(JObject e)
		{
			switch ((string)e["Type"])
			{
				case "SessionOpened":
					Notifications.OpenSession((Guid)e["SessionId"], (string)e["Name"], (string)e["Url"]);
					break;
				case "Statement":
					Notifications.AddStatement(e.ToObject<StatementSnapshot>());
					break;
				case "SessionClosed":
					Notifications.CloseSession((Guid)e["SessionId"]);
					break;
			}
		}

		public void Dispose()
		{
			if (listener != null)
				listener.Stop();
			lock (clients)
			{
				foreach (var client in clients.ToArray())
					client.Close();
			}
		}
	}
}
