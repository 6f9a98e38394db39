// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient. One setting,
// WWW.redirect (also read from the environment variable WWW_REDIRECT, e.g. http://127.0.0.1:8090),
// sends every request to that origin, keeping path and query, so that no run reaches a host that
// the code names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		public static string redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.None }) { Timeout = TimeSpan.FromSeconds(10) };

		readonly Task task;
		string failure;
		byte[] body = new byte[0];
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();

		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }

		/// <summary>POST when there is data, GET otherwise.</summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> requestHeaders)
		{
			this.url = url;
			Uri target;
			if (!Uri.TryCreate(Target(url), UriKind.Absolute, out target)) { failure = "Invalid URL: " + url; task = Task.CompletedTask; return; }
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (requestHeaders != null)
				foreach (KeyValuePair<string, string> h in requestHeaders)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
			task = Send(request);
		}

		static string Target(string url)
		{
			if (string.IsNullOrEmpty(redirect)) return url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			return redirect.TrimEnd('/') + uri.PathAndQuery;
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { failure = e.InnerException != null ? e.InnerException.Message : e.Message; }
		}

		/// <summary>Waits for the answer the first time it is asked, so a frame sees it done.</summary>
		public bool isDone { get { task.Wait(); return true; } }
		/// <summary>Null when the request went well.</summary>
		public string error { get { task.Wait(); return failure; } }
		public byte[] bytes { get { task.Wait(); return body; } }
		public string text { get { task.Wait(); return Encoding.UTF8.GetString(body); } }
		public Dictionary<string, string> responseHeaders { get { task.Wait(); return headers; } }
		public Texture2D texture {
			get {
				Texture2D t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		/// <summary>The fields, URL-encoded.</summary>
		public byte[] data {
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? "")))); }
		}
	}
}
