using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// One request and its reply over a TCP connection of their own. Each frame is a 2-byte code, a
/// 1-byte flag set (1: body GZip-compressed, 2: reply wanted compressed, 4: develop), a 4-byte
/// big-endian body length and the UTF-8 JSON body.
/// </summary>
public class NetCallable
{
	private const int TIMEOUT = 10000;
	private const byte ZIP_BODY = 1;
	private const byte ZIP_RESPONSE = 2;
	private const byte DEVELOP = 4;

	private NetRequest request_;

	public NetCallable(NetRequest request)
	{
		request_ = request;
	}

	/// <summary>
	/// Runs off the main thread. The setting GAME_SERVER_HOST ("host" or "host:port") replaces
	/// the request's host, and its port too when given. A connection error or a time-out throws.
	/// </summary>
	public virtual NetResponse Call()
	{
		string host = request_.IP;
		int port = request_.Port;
		string setting = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
		if (!string.IsNullOrEmpty(setting)) {
			string[] parts = setting.Split(':');
			host = parts[0];
			if (parts.Length > 1)
				port = int.Parse(parts[1]);
		}
		using (TcpClient client = new TcpClient()) {
			if (!client.ConnectAsync(host, port).Wait(TIMEOUT))
				throw new TimeoutException("connect " + host + ":" + port);
			client.SendTimeout = TIMEOUT;
			client.ReceiveTimeout = TIMEOUT;
			NetworkStream stream = client.GetStream();

			byte[] body = Encoding.UTF8.GetBytes(request_.Body ?? string.Empty);
			byte flags = request_.IsRequestZip() ? ZIP_BODY : (byte)0;
			if (request_.IsRequestZip())
				body = Zip(body);
			if (request_.IsResponseZip())
				flags |= ZIP_RESPONSE;
			if (request_.IsDevelop())
				flags |= DEVELOP;
			byte[] head = new byte[7];
			BinaryPrimitives.WriteInt16BigEndian(head, request_.Code);
			head[2] = flags;
			BinaryPrimitives.WriteInt32BigEndian(head.AsSpan(3), body.Length);
			stream.Write(head);
			stream.Write(body);

			stream.ReadExactly(head);
			byte[] reply = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(3))];
			stream.ReadExactly(reply);
			if ((head[2] & ZIP_BODY) != 0)
				reply = Unzip(reply);
			NetResponse response = new NetResponse();
			response.Code = BinaryPrimitives.ReadInt16BigEndian(head);
			response.Body = Encoding.UTF8.GetString(reply);
			return response;
		}
	}

	private static byte[] Zip(byte[] data)
	{
		MemoryStream output = new MemoryStream();
		using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
			zip.Write(data);
		return output.ToArray();
	}

	private static byte[] Unzip(byte[] data)
	{
		MemoryStream output = new MemoryStream();
		using (GZipStream zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
			zip.CopyTo(output);
		return output.ToArray();
	}
}
