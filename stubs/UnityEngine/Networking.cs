// Stand-in for UnityEngine's WWW and WWWForm and UnityEngine.Networking's UnityWebRequest family
// (Unity cannot be had here): real HTTP through .NET's HttpClient, run in the background and polled
// by the frame loop. URLs pass through the GAME_URL_MAP setting first. A texture download gives a
// blank 1x1 Texture2D.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
	internal sealed class EngineHttpResult
	{
		public long status;
		public byte[] body = new byte[0];
		public string error;
		public bool networkError;
	}

	internal static class EngineHttp
	{
		private static HttpClient s_Client;

		private static HttpClient Client
		{
			get
			{
				if (s_Client == null)
				{
					SocketsHttpHandler handler = new SocketsHttpHandler
					{
						UseProxy = false,
						ConnectTimeout = TimeSpan.FromSeconds(5),
						AllowAutoRedirect = true
					};
					s_Client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(EngineSettings.HttpTimeoutSeconds) };
				}
				return s_Client;
			}
		}

		public static Task<EngineHttpResult> Send(string method, string url, Dictionary<string, string> headers, byte[] body, string contentType)
		{
			string mapped = EngineSettings.MapUrl(url);
			return Task.Run(async () =>
			{
				EngineHttpResult result = new EngineHttpResult();
				try
				{
					using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), mapped))
					{
						if (body != null)
						{
							request.Content = new ByteArrayContent(body);
							if (contentType != null)
							{
								request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
							}
						}
						if (headers != null)
						{
							foreach (KeyValuePair<string, string> kv in headers)
							{
								if (!request.Headers.TryAddWithoutValidation(kv.Key, kv.Value) && request.Content != null)
								{
									request.Content.Headers.Remove(kv.Key);
									request.Content.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
								}
							}
						}
						using (HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false))
						{
							result.status = (long)response.StatusCode;
							result.body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
							if (result.status >= 400)
							{
								result.error = "HTTP/1.1 " + result.status + " " + response.ReasonPhrase;
							}
						}
					}
				}
				catch (Exception e)
				{
					result.status = 0;
					result.networkError = true;
					result.error = Describe(e);
				}
				return result;
			});
		}

		private static string Describe(Exception e)
		{
			for (Exception x = e; x != null; x = x.InnerException)
			{
				if (x is SocketException se)
				{
					if (se.SocketErrorCode == SocketError.HostNotFound || se.SocketErrorCode == SocketError.NoData || se.SocketErrorCode == SocketError.TryAgain)
					{
						return "Cannot resolve destination host";
					}
					return "Cannot connect to destination host";
				}
				if (x is TaskCanceledException || x is TimeoutException || x is OperationCanceledException)
				{
					return "Request timeout";
				}
			}
			return "Unknown Error: " + e.Message;
		}

		public static void Wait(Task task, int timeoutMs)
		{
			try
			{
				task.Wait(timeoutMs);
			}
			catch (Exception)
			{
			}
		}
	}

	public class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> kv in m_Fields)
				{
					if (sb.Length > 0)
					{
						sb.Append('&');
					}
					sb.Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		private readonly Task<EngineHttpResult> m_Task;
		private readonly string m_Url;

		public WWW(string url)
		{
			m_Url = url;
			m_Task = EngineHttp.Send("GET", url, null, null, null);
		}

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			m_Task = EngineHttp.Send("POST", url, null, form.data, "application/x-www-form-urlencoded");
		}

		public string url
		{
			get { return m_Url; }
		}

		public bool isDone
		{
			get { return m_Task.IsCompleted; }
		}

		public override bool keepWaiting
		{
			get { return !isDone; }
		}

		internal void WaitForCompletion(int timeoutMs)
		{
			EngineHttp.Wait(m_Task, timeoutMs);
		}

		public string error
		{
			get { return isDone ? m_Task.Result.error : null; }
		}

		public byte[] bytes
		{
			get { return isDone ? m_Task.Result.body : new byte[0]; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}

		public void Dispose()
		{
		}
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data = new byte[0];

		public byte[] data
		{
			get { return m_Data; }
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(m_Data); }
		}

		public bool isDone { get; internal set; }

		internal virtual void Receive(long status, byte[] body)
		{
			m_Data = body;
			isDone = true;
		}

		public void Dispose()
		{
		}
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	public sealed class DownloadHandlerTexture : DownloadHandler
	{
		public Texture2D texture { get; private set; }

		public DownloadHandlerTexture()
		{
		}

		/// <summary>
		/// The readable argument is ignored, and the texture is never decoded.
		/// </summary>
		public DownloadHandlerTexture(bool readable)
		{
		}

		internal override void Receive(long status, byte[] body)
		{
			base.Receive(status, body);
			if (status == 200)
			{
				// Unity decodes the downloaded image into the texture; here a 200 reply gives a
				// blank 1x1 texture, and any other status leaves texture null.
				texture = new Texture2D(1, 1);
			}
		}

		public static Texture2D GetContent(UnityWebRequest www)
		{
			return ((DownloadHandlerTexture)www.downloadHandler).texture;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		internal UnityWebRequest m_Request;

		public UnityWebRequest webRequest
		{
			get { return m_Request; }
		}

		public override bool isDone
		{
			get { return m_Request.isDone; }
		}

		internal override void WaitForCompletion(int timeoutMs)
		{
			m_Request.WaitForCompletion(timeoutMs);
		}
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		private readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		private byte[] m_Body;
		private string m_ContentType;
		private Task<EngineHttpResult> m_Task;
		private bool m_Finished;

		public UnityWebRequest()
		{
		}

		public UnityWebRequest(string url)
		{
			this.url = url;
		}

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public string url { get; set; }

		public string method { get; set; } = "GET";

		/// <summary>
		/// Stored only and never read when sending; in Unity chunkedTransfer switches the request
		/// to chunked transfer encoding.
		/// </summary>
		public bool chunkedTransfer { get; set; }

		/// <summary>
		/// Stored only and never read; Unity aborts a request after this many seconds, while here
		/// the single time limit comes from EngineSettings.HttpTimeoutSeconds.
		/// </summary>
		public int timeout { get; set; }

		/// <summary>
		/// Every constructor here starts with a buffer handler; Unity's plain constructors attach
		/// no download handler, and only helpers such as Get add one.
		/// </summary>
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri, "GET");
		}

		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "POST");
			request.m_Body = formData.data;
			request.m_ContentType = "application/x-www-form-urlencoded";
			return request;
		}

		public static UnityWebRequest Post(string uri, string postData)
		{
			UnityWebRequest request = new UnityWebRequest(uri, "POST");
			request.m_Body = Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? "") ?? "");
			request.m_ContentType = "application/x-www-form-urlencoded";
			return request;
		}

		public void SetRequestHeader(string name, string value)
		{
			m_Headers[name] = value;
		}

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second send reuses the first task and returns a new operation for it; Unity throws
			// InvalidOperationException when a request is sent twice.
			if (m_Task == null)
			{
				m_Task = EngineHttp.Send(method, url, m_Headers, m_Body, m_ContentType);
			}
			return new UnityWebRequestAsyncOperation { m_Request = this };
		}

		public UnityWebRequestAsyncOperation Send()
		{
			return SendWebRequest();
		}

		internal void WaitForCompletion(int timeoutMs)
		{
			if (m_Task != null)
			{
				EngineHttp.Wait(m_Task, timeoutMs);
			}
		}

		private EngineHttpResult Result
		{
			get
			{
				if (m_Task == null || !m_Task.IsCompleted)
				{
					return null;
				}
				EngineHttpResult result = m_Task.Result;
				// Unlike Unity, which fills the download handler as data arrives, the handler here
				// gets the body only on the first read of isDone, isNetworkError, isHttpError,
				// responseCode or error after the task ends. Until one of them is read,
				// downloadHandler.data stays empty and its isDone stays false.
				if (!m_Finished)
				{
					m_Finished = true;
					if (downloadHandler != null)
					{
						downloadHandler.Receive(result.status, result.body);
					}
				}
				return result;
			}
		}

		public bool isDone
		{
			get { return Result != null; }
		}

		public bool isNetworkError
		{
			get { EngineHttpResult r = Result; return r != null && r.networkError; }
		}

		public bool isHttpError
		{
			get { EngineHttpResult r = Result; return r != null && !r.networkError && r.status >= 400; }
		}

		public long responseCode
		{
			get { EngineHttpResult r = Result; return r == null ? 0 : r.status; }
		}

		public string error
		{
			get { EngineHttpResult r = Result; return r == null ? null : r.error; }
		}

		/// <summary>
		/// Empty in this stub; Unity's Abort stops a request still in progress, but here the
		/// background HTTP call keeps running to its end.
		/// </summary>
		public void Abort()
		{
		}

		public void Dispose()
		{
		}
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri)
		{
			UnityWebRequest request = UnityWebRequest.Get(uri);
			request.downloadHandler = new DownloadHandlerTexture();
			return request;
		}

		public static UnityWebRequest GetTexture(string uri, bool nonReadable)
		{
			// nonReadable is ignored here, unlike Unity.
			return GetTexture(uri);
		}
	}
}
