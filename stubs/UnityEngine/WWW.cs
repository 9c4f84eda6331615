// Stand-in for Unity's WWW and WWWForm: real HTTP, always to the backend on this machine. The
// setting GAME_BACKEND gives its base address, and scheme://host/path?query goes to
// base/host/path?query; with no setting nothing is sent and the request fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {

	public class WWW : IDisposable {
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };

		public string url { get; private set; }
		public string text { get; private set; } = "";
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public bool isDone { get; private set; }

		public WWW (string url) : this (url, null, null) {
		}

		public WWW (string url, byte[] postData) : this (url, postData, null) {
		}

		/// <summary>The request runs to its end here, so a yield on it resumes with the answer.</summary>
		public WWW (string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			string target = Target (url);
			try {
				if (target == null)
					throw new HttpRequestException ("Cannot resolve destination host");
				var request = new HttpRequestMessage (postData == null ? HttpMethod.Get : HttpMethod.Post, target);
				string contentType = "application/x-www-form-urlencoded";
				foreach (var header in headers ?? new Dictionary<string, string> ())
					if (header.Key == "Content-Type")
						contentType = header.Value;
					else
						request.Headers.TryAddWithoutValidation (header.Key, header.Value);
				if (postData != null) {
					request.Content = new ByteArrayContent (postData);
					request.Content.Headers.TryAddWithoutValidation ("Content-Type", contentType);
				}
				using (HttpResponseMessage response = client.Send (request)) {
					using (var stream = new MemoryStream ()) {
						response.Content.ReadAsStream ().CopyTo (stream);
						bytes = stream.ToArray ();
					}
					text = Encoding.UTF8.GetString (bytes);
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is IOException) {
				error = e.Message;
			}
			isDone = true;
		}

		static string Target (string url) {
			string address = Environment.GetEnvironmentVariable ("GAME_BACKEND");
			if (string.IsNullOrEmpty (address))
				return null;
			int start = url.IndexOf ("//", StringComparison.Ordinal);
			return address.TrimEnd ('/') + "/" + (start < 0 ? url : url.Substring (start + 2));
		}

		public Texture2D texture {
			get {
				var texture = new Texture2D (8, 8);
				// Only the width and height are read, from the PNG header, and a response that is
				// not a PNG leaves 8 by 8; no pixels are loaded, unlike Unity, which decodes the
				// downloaded image into the texture.
				if (error == null && bytes.Length > 24 && bytes [1] == 'P' && bytes [2] == 'N' && bytes [3] == 'G') {
					texture.width = bytes [16] << 24 | bytes [17] << 16 | bytes [18] << 8 | bytes [19];
					texture.height = bytes [20] << 24 | bytes [21] << 16 | bytes [22] << 8 | bytes [23];
				}
				string path = url.Split ('?') [0];
				int content = path.IndexOf ("numbergame/", StringComparison.Ordinal);
				texture.name = content < 0 ? path.Substring (path.LastIndexOf ('/') + 1) : path.Substring (content + "numbergame/".Length);
				return texture;
			}
		}

		public static string EscapeURL (string s) {
			return Uri.EscapeDataString (s ?? "").Replace ("%20", "+");
		}

		public void Dispose () {
		}
	}

	public class WWWForm {
		List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public Dictionary<string, string> headers {
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public void AddField (string fieldName, string value) {
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}

		public byte[] data {
			get { return Encoding.UTF8.GetBytes (string.Join ("&", fields.Select (f => WWW.EscapeURL (f.Key) + "=" + WWW.EscapeURL (f.Value)))); }
		}
	}
}
