// Replacement for the network time service that DateTimeNist asks: a loopback HTTP server answering time="<microseconds since 1970, UTC>" from this machine's clock plus TIME_OFFSET_SECONDS.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class TimeServer
{
	static TcpListener listener;

	public static string Url { get; private set; }

	/// <summary>Starts the server once, on a free loopback port, and returns its URL.</summary>
	public static string Start()
	{
		if (listener != null) return Url;
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/actualtime.cgi";
		new Thread(() =>
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(_ => Answer(client));
			}
		}) { IsBackground = true }.Start();
		return Url;
	}

	/// <summary>Seconds the served clock runs ahead of this machine's clock.</summary>
	static double Offset()
	{
		string text = Environment.GetEnvironmentVariable("TIME_OFFSET_SECONDS");
		return string.IsNullOrEmpty(text) ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			long micros = (DateTime.UtcNow.AddSeconds(Offset()) - DateTime.UnixEpoch).Ticks / 10;
			string body = "<timestamp time=\"" + micros + "\" delay=\"0\"/>";
			byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
			stream.Write(answer, 0, answer.Length);
		}
	}
}
