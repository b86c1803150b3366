// Stand-in for the game's content server: a tiny HTTP/1.1 server (also reachable as an http_proxy) serving a folder's files by URL path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Start records the bound port (0 picks a free one) and serves each client on its own background
/// thread. Serve answers the request line with the file, 404 when it is missing or outside the
/// root, or 400 when malformed, then closes.
/// </summary>
public class ContentServer
{
	readonly string root;
	readonly TcpListener listener;
	public int Port { get; private set; }

	public ContentServer(string folder, int port)
	{
		root = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
	}

	public void Start()
	{
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(() =>
		{
			try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
			catch (SocketException) { } catch (ObjectDisposedException) { }
		}) { IsBackground = true }.Start();
	}

	public void Stop() => listener.Stop();

	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				var s = client.GetStream();
				s.ReadTimeout = 10000;
				string head = ReadHead(s), line = head.Split("\r\n")[0];
				string[] parts = line.Split(' ');
				int status = 400;
				byte[] body = Array.Empty<byte>();
				if (parts.Length == 3)
				{
					string path = parts[1];
					if (Uri.TryCreate(path, UriKind.Absolute, out var u) && u.Scheme.StartsWith("http")) path = u.AbsolutePath;
					path = Uri.UnescapeDataString(path.Split('?', '#')[0]);
					string file = Path.GetFullPath(Path.Combine(root, path.TrimStart('/', '\\')));
					bool inside = file.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
					status = inside && File.Exists(file) ? 200 : 404;
					if (status == 200) body = File.ReadAllBytes(file);
				}
				Console.WriteLine($"[content server] {line} -> {status}");
				string reason = status switch { 200 => "OK", 404 => "Not Found", _ => "Bad Request" };
				var resp = Encoding.ASCII.GetBytes($"HTTP/1.1 {status} {reason}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n");
				s.Write(resp);
				s.Write(body);
			}
			catch (Exception e) when (e is IOException || e is SocketException) { }
		}
	}

	// Reads bytes up to the blank line ending the request head.
	static string ReadHead(Stream s)
	{
		var sb = new StringBuilder();
		int b;
		while (sb.Length < 65536 && (b = s.ReadByte()) >= 0)
		{
			sb.Append((char)b);
			if (sb.Length >= 4 && sb[^1] == '\n' && sb[^2] == '\r' && sb[^3] == '\n' && sb[^4] == '\r') break;
		}
		return sb.ToString();
	}

	static void Main(string[] args)
	{
		if (args.Length < 1) { Console.WriteLine("usage: ContentServer FOLDER [PORT]"); return; }
		var server = new ContentServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
		server.Start();
		Console.WriteLine($"[content server] serving {Path.GetFullPath(args[0])} on http://127.0.0.1:{server.Port}/");
		Thread.Sleep(Timeout.Infinite);
	}
}
