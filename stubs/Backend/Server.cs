// Stand-in for the game's three servers (publisher API, user data service, content server), run on this machine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace Backend {
	public class Request {
		public string Method;
		public string Host;
		public string Path;
		public Dictionary<string, string> Params;
		public string Authorization;
		public int Status;
	}

	public class Server {
		public DateTime? Clock;
		public TextWriter Log;
		public string BaseAddress { get; private set; }

		readonly object gate = new object ();
		readonly Dictionary<string, DateTime> registered = new Dictionary<string, DateTime> ();
		readonly HashSet<string> subscribed = new HashSet<string> ();
		readonly Dictionary<string, string> tokens = new Dictionary<string, string> ();
		readonly Dictionary<string, string> objects = new Dictionary<string, string> ();
		readonly List<Request> requests = new List<Request> ();
		HttpListener listener;
		Thread thread;

		static readonly JsonSerializerOptions Plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		static readonly string[] PublisherOk = {
			"log/access", "log/play", "users/token", "version/resource", "information/app",
			"handler", "infomation/crosspromo", "transactions/start", "subscription/status"
		};
		static readonly string[] PublisherUnpaid = { "transactions/purchased", "subscription/register" };

		public Server () {
		}

		DateTime Now { get { return Clock ?? DateTime.Now; } }

		public List<Request> Requests {
			get { lock (gate) { return new List<Request> (requests); } }
		}

		public void SetSubscribed (string seuid, bool on) {
			lock (gate) {
				if (on) subscribed.Add (seuid); else subscribed.Remove (seuid);
			}
		}

		public string StoredObject (string seuid) {
			lock (gate) {
				return seuid != null && objects.TryGetValue (seuid, out var text) ? text : null;
			}
		}

		public string Start (int port = 0) {
			if (port == 0) {
				var probe = new TcpListener (IPAddress.Loopback, 0);
				probe.Start ();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop ();
			}
			listener = new HttpListener ();
			listener.Prefixes.Add ("http://127.0.0.1:" + port + "/");
			listener.Start ();
			BaseAddress = "http://127.0.0.1:" + port;
			var l = listener;
			thread = new Thread (() => Serve (l)) { IsBackground = true, Name = "Backend.Server" };
			thread.Start ();
			return BaseAddress;
		}

		public void Stop () {
			var l = listener;
			listener = null;
			if (l == null) return;
			try { l.Stop (); l.Close (); } catch (Exception) { }
			thread?.Join (2000);
			thread = null;
		}

		void Serve (HttpListener l) {
			while (true) {
				HttpListenerContext ctx;
				try {
					ctx = l.GetContext ();
				} catch (Exception) {
					return;
				}
				Handle (ctx);
			}
		}

		void Handle (HttpListenerContext ctx) {
			var req = new Request { Method = ctx.Request.HttpMethod, Host = "", Path = "", Params = new Dictionary<string, string> () };
			int status = 500;
			byte[] body = Encoding.UTF8.GetBytes ("{\"status\":false}");
			string type = "application/json";
			try {
				string raw = ctx.Request.RawUrl ?? "/";
				int q = raw.IndexOf ('?');
				string path = q < 0 ? raw : raw.Substring (0, q);
				if (q >= 0) ParseForm (raw.Substring (q + 1), req.Params);
				if (req.Method == "POST" && ctx.Request.HasEntityBody) {
					using (var reader = new StreamReader (ctx.Request.InputStream, Encoding.UTF8))
						ParseForm (reader.ReadToEnd (), req.Params);
				}
				path = Uri.UnescapeDataString (path.TrimStart ('/'));
				int slash = path.IndexOf ('/');
				req.Host = slash < 0 ? path : path.Substring (0, slash);
				req.Path = slash < 0 ? "" : path.Substring (slash + 1);
				req.Authorization = ctx.Request.Headers["Authorization"];
				lock (gate) {
					status = Dispatch (req, out var json, out var bytes);
					if (bytes != null) {
						body = bytes;
						type = "image/png";
					} else {
						body = Encoding.UTF8.GetBytes ((json ?? new JsonObject { ["status"] = false }).ToJsonString (Plain));
					}
				}
			} catch (Exception e) {
				status = 500;
				body = Encoding.UTF8.GetBytes ("{\"status\":false}");
				type = "application/json";
				Log?.WriteLine ("backend: error: " + e.Message);
			}
			req.Status = status;
			lock (gate) requests.Add (req);
			Log?.WriteLine ("backend: " + req.Method + " " + req.Host + "/" + req.Path + (req.Params.Count > 0 ? " " + ParamText (req.Params) : "") + " -> " + status);
			try {
				ctx.Response.StatusCode = status;
				ctx.Response.ContentType = type;
				ctx.Response.ContentLength64 = body.Length;
				ctx.Response.OutputStream.Write (body, 0, body.Length);
				ctx.Response.Close ();
			} catch (Exception) {
				try { ctx.Response.Abort (); } catch (Exception) { }
			}
		}

		static void ParseForm (string text, Dictionary<string, string> into) {
			foreach (var pair in text.Split ('&')) {
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf ('=');
				string key = WebUtility.UrlDecode (eq < 0 ? pair : pair.Substring (0, eq));
				string value = eq < 0 ? "" : WebUtility.UrlDecode (pair.Substring (eq + 1));
				into[key] = value;
			}
		}

		static string ParamText (Dictionary<string, string> ps) {
			var sb = new StringBuilder ();
			foreach (var kv in ps) {
				if (sb.Length > 0) sb.Append ('&');
				sb.Append (kv.Key).Append ('=').Append (kv.Value);
			}
			return sb.ToString ();
		}

		static string Param (Request req, string key) {
			return req.Params.TryGetValue (key, out var v) && v.Length > 0 ? v : null;
		}

		// Called with the lock held. Returns the status; sets json or bytes.
		int Dispatch (Request req, out JsonObject json, out byte[] bytes) {
			json = null;
			bytes = null;
			string host = req.Host.ToLowerInvariant ();
			string path = req.Path.TrimEnd ('/');
			if (host.EndsWith ("kidsapi.example")) {
				if (path == "users/add/2") {
					string seuid = Guid.NewGuid ().ToString ("N");
					registered[seuid] = Now;
					json = new JsonObject { ["status"] = true, ["seuid"] = seuid };
					return 200;
				}
				if (path == "users/status/2") {
					string seuid = Param (req, "seuid");
					json = new JsonObject { ["status"] = true, ["unlimited"] = seuid != null && subscribed.Contains (seuid) };
					return 200;
				}
				if (Array.IndexOf (PublisherOk, path) >= 0) {
					json = new JsonObject { ["status"] = true };
					return 200;
				}
				if (Array.IndexOf (PublisherUnpaid, path) >= 0) {
					json = new JsonObject { ["status"] = false };
					return 200;
				}
			} else if (host.EndsWith ("userdata.example")) {
				if (path == "users/status/2") {
					string seuid = Param (req, "seuid") ?? "";
					if (!registered.TryGetValue (seuid, out var at)) {
						at = Now;
						registered[seuid] = at;
					}
					json = new JsonObject {
						["status"] = true,
						["register_datetime"] = at.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
						["current_datetime"] = Now.ToString ("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
					};
					return 200;
				}
				if (path == "oauth2/token") {
					string seuid = Param (req, "seuid");
					if (seuid == null || Param (req, "signature") == null) return 400;
					string token = Convert.ToHexString (RandomNumberGenerator.GetBytes (20)).ToLowerInvariant ();
					tokens[token] = seuid;
					json = new JsonObject { ["token"] = token };
					return 200;
				}
				if (path.StartsWith ("users/objects/")) {
					string auth = req.Authorization ?? "";
					if (auth.StartsWith ("Bearer ", StringComparison.OrdinalIgnoreCase)) auth = auth.Substring (7);
					if (!tokens.TryGetValue (auth.Trim (), out var seuid)) return 401;
					if (req.Method == "POST") {
						string text = req.Params.TryGetValue ("object_val", out var v) ? v : null;
						try {
							if (text == null || !(JsonNode.Parse (text) is JsonObject)) return 400;
						} catch (JsonException) {
							return 400;
						}
						objects[seuid] = text;
						json = new JsonObject { ["status"] = true };
						return 200;
					}
					json = objects.TryGetValue (seuid, out var stored)
						? new JsonObject { ["object_val"] = JsonNode.Parse (stored) }
						: new JsonObject ();
					return 200;
				}
			} else if (host.EndsWith ("contents.example")) {
				if (path.StartsWith ("numbergame/") && path.EndsWith (".png")) {
					bytes = Png.Blank;
					return 200;
				}
			}
			return 404;
		}
	}
}
