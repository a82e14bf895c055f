// Stand-in for the game's server: answers each request on 127.0.0.1 with the reply file <code>.json of its
// data folder, and the config sync (code 200) with the config files of data/configs/. No game rules.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	public class Server
	{
		// Frame flags, as the game's NetCallable writes them.
		private const byte ZIP_BODY = 1;
		private const byte ZIP_RESPONSE = 2;
		private const short CONFIG_SYNC = 200;
		// Version of every config file of the data folder: the game takes a config whose version is higher than its own.
		private const int CONFIG_VERSION = 1;

		private TcpListener listener_;
		private string dataFolder_;
		private int port_;

		/// <summary>Listens on 127.0.0.1:port (0: a free port) and returns the bound port.</summary>
		public int Start(int port, string dataFolder)
		{
			dataFolder_ = dataFolder;
			listener_ = new TcpListener(IPAddress.Loopback, port);
			listener_.Start();
			port_ = ((IPEndPoint)listener_.LocalEndpoint).Port;
			_ = Accept();
			return port_;
		}

		public void Stop()
		{
			listener_.Stop();
		}

		private async Task Accept()
		{
			while (true) {
				TcpClient client;
				try {
					client = await listener_.AcceptTcpClientAsync();
				}
				catch (Exception) {
					return;
				}
				_ = Task.Run(() => Serve(client));
			}
		}

		/// <summary>One request and its reply per connection.</summary>
		private void Serve(TcpClient client)
		{
			using (client) {
				NetworkStream stream = client.GetStream();
				byte[] head = new byte[7];
				stream.ReadExactly(head);
				short code = BinaryPrimitives.ReadInt16BigEndian(head);
				byte flags = head[2];
				byte[] body = new byte[BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(3))];
				stream.ReadExactly(body);
				if ((flags & ZIP_BODY) != 0)
					body = Unzip(body);
				string request = Encoding.UTF8.GetString(body);

				string file = Path.Combine(dataFolder_, code + ".json");
				bool found = File.Exists(file);
				string reply = found ? File.ReadAllText(file).Replace("${PORT}", port_.ToString()) : "{\"sc\":0}";
				if (code == CONFIG_SYNC)
					reply = SyncConfigs(reply, request);
				Console.WriteLine(code + " " + request + (found || code == CONFIG_SYNC ? "" : " (no reply file: {\"sc\":0})"));

				byte[] data = Encoding.UTF8.GetBytes(reply);
				bool zip = (flags & ZIP_RESPONSE) != 0;
				if (zip)
					data = Zip(data);
				head[2] = zip ? ZIP_BODY : (byte)0;
				BinaryPrimitives.WriteInt32BigEndian(head.AsSpan(3), data.Length);
				stream.Write(head);
				stream.Write(data);
			}
		}

		/// <summary>
		/// Adds "configs": each file data/configs/ID.json that the request's "configs" list lacks or
		/// holds at a lower version, as {configId, configVersion, content: the file's text}.
		/// </summary>
		private string SyncConfigs(string reply, string request)
		{
			Dictionary<string, int> versions = new Dictionary<string, int>();
			JsonNode known = JsonNode.Parse(request)["configs"];
			if (known != null) {
				foreach (JsonNode item in known.AsArray()) {
					int version;
					int.TryParse(item["configVersion"]?.ToString(), out version);
					versions[item["configId"].ToString()] = version;
				}
			}
			JsonArray configs = new JsonArray();
			string folder = Path.Combine(dataFolder_, "configs");
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.json") : new string[0];
			foreach (string file in files.OrderBy(f => f, StringComparer.Ordinal)) {
				string id = Path.GetFileNameWithoutExtension(file);
				int version;
				if (versions.TryGetValue(id, out version) && version >= CONFIG_VERSION)
					continue;
				configs.Add(new JsonObject {
					["configId"] = id,
					["configVersion"] = CONFIG_VERSION,
					["content"] = File.ReadAllText(file)
				});
			}
			JsonNode json = JsonNode.Parse(reply);
			json["configs"] = configs;
			return json.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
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
}
