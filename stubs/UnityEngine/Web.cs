// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through HttpClient, every URL sent to the server named by the setting
// GAME_SERVER (default http://127.0.0.1:8089), which replaces its scheme, host and port.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	/// <summary>A GET (or, with a form, a url-encoded POST) started at construction; a coroutine yielding it resumes when it is done.</summary>
	public sealed class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task request;

		public string url { get; private set; }
		/// <summary>Null on success; else the HTTP status ("404 Not Found") or why the request failed.</summary>
		public string error { get; private set; }
		public string text { get; private set; } = "";
		/// <summary>Header names in upper case, as Unity gives them, plus STATUS with the status line.</summary>
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			HttpRequestMessage message = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, ToServer(url));
			if (form != null) message.Content = new FormUrlEncodedContent(form.fields);
			request = Fetch(message);
		}

		public bool isDone { get { return request.IsCompleted; } }

		/// <summary>Blocks until the request is done.</summary>
		internal void Wait() { request.Wait(); }

		internal static Uri Server
		{
			get
			{
				string server = Environment.GetEnvironmentVariable("GAME_SERVER");
				return new Uri(string.IsNullOrEmpty(server) ? "http://127.0.0.1:8089" : server);
			}
		}

		static Uri ToServer(string url)
		{
			Uri server = Server;
			return new UriBuilder(url) { Scheme = server.Scheme, Host = server.Host, Port = server.Port }.Uri;
		}

		async Task Fetch(HttpRequestMessage message)
		{
			try
			{
				using (HttpResponseMessage response = await http.SendAsync(message).ConfigureAwait(false))
				{
					text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					Dictionary<string, string> headers = new Dictionary<string, string>
					{
						["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase
					};
					foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers.Concat(response.Content.Headers))
						headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					responseHeaders = headers;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
