// Stand-in for the Unity engine: WWW and UnityWebRequest doing real HTTP with HttpClient in the background (file paths and file:// read from disk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	class HttpJob
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.All });
		internal volatile bool done;
		internal byte[] bytes = new byte[0];
		internal string error;
		internal bool networkError;
		internal float progress;
		internal Dictionary<string, string> headers = new Dictionary<string, string>();

		internal HttpJob(string url, string method, byte[] body, IDictionary<string, string> requestHeaders)
		{
			Task.Run(async () =>
			{
				try
				{
					if (IsFile(url, out var path)) { bytes = File.ReadAllBytes(path); return; }
					var req = new HttpRequestMessage(new HttpMethod(method), url);
					if (body != null) req.Content = new ByteArrayContent(body);
					if (requestHeaders != null)
						foreach (var h in requestHeaders)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					using var resp = await client.SendAsync(req);
					bytes = await resp.Content.ReadAsByteArrayAsync();
					var status = (long)resp.StatusCode;
					headers["STATUS"] = "HTTP/" + resp.Version + " " + status + " " + resp.ReasonPhrase;
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!resp.IsSuccessStatusCode) error = status + " " + resp.ReasonPhrase;
				}
				catch (Exception e) { error = e.InnerException?.Message ?? e.Message; networkError = true; }
				finally { progress = 1f; done = true; }
			});
		}

		static bool IsFile(string url, out string path)
		{
			path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
			return url.StartsWith("file://") || !url.Contains("://");
		}
	}

	public class WWW : CustomYieldInstruction
	{
		readonly HttpJob job;
		public WWW(string url) { this.url = url; job = new HttpJob(url, "GET", null, null); }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) { this.url = url; job = new HttpJob(url, postData == null ? "GET" : "POST", postData, headers); }
		public string url { get; }
		public bool isDone => job.done;
		/// <summary>
		/// Stays 0 until the job ends, then becomes 1, while Unity's WWW rises as the bytes arrive.
		/// </summary>
		public float progress => job.progress;
		public string error => job.done ? job.error : null;
		public byte[] bytes => job.done ? job.bytes : new byte[0];
		public string text => job.done ? Encoding.UTF8.GetString(job.bytes) : "";
		public Dictionary<string, string> responseHeaders => job.done ? job.headers : new Dictionary<string, string>();
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public override bool keepWaiting => !job.done;
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal Func<byte[]> source = () => new byte[0];
		public byte[] data => source();
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation { }

	public class UnityWebRequest
	{
		HttpJob job;
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public string url { get; set; }
		public string method { get; set; }
		/// <summary>
		/// Set from the start here, while a request built with Unity's constructor has no download
		/// handler and only Get attaches a DownloadHandlerBuffer.
		/// </summary>
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public bool isDone => job != null && job.done;
		public bool isNetworkError => isDone && job.networkError;
		public bool isHttpError => isDone && !job.networkError && job.error != null;
		public string error => isDone ? job.error : null;

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			var j = job = new HttpJob(url, method, null, null);
			downloadHandler.source = () => j.done ? j.bytes : new byte[0];
			return new UnityWebRequestAsyncOperation { check = () => j.done };
		}
		public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }
	}
}
