// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
	/// <summary>Marks a method callable from JavaScript through AddJavascriptInterface.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class JavascriptInterfaceAttribute : Attribute
	{
	}

	public enum ClientError { Unknown = -1, HostLookup = -2, UnsupportedAuthScheme = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }

	public enum SafeBrowsingThreat { Unknown = 0, Malware = 1, Phishing = 2, UnwantedSoftware = 3, Billing = 4 }

	public enum CacheModes { Default = -1, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }

	public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

	public interface IWebResourceRequest : IJavaObject
	{
		Android.Net.Uri Url { get; }
		bool IsForMainFrame { get; }
		bool IsRedirect { get; }
		bool HasGesture { get; }
		string Method { get; }
		IDictionary<string, string> RequestHeaders { get; }
	}

	public interface IValueCallback : IJavaObject
	{
		void OnReceiveValue(Java.Lang.Object value);
	}

	internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
	{
		public WebResourceRequest(string url, bool mainFrame) { Url = Android.Net.Uri.Parse(url); IsForMainFrame = mainFrame; }
		public Android.Net.Uri Url { get; }
		public bool IsForMainFrame { get; }
		/// <summary>
		/// Every request here is reported as a GET that is neither a redirect nor a gesture and
		/// carries no headers, whereas Android fills these from the real request.
		/// </summary>
		public bool IsRedirect => false;
		public bool HasGesture => false;
		public string Method => "GET";
		public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
	}

	public class WebResourceError : Java.Lang.Object
	{
		public WebResourceError(ClientError errorCode, string description) { ErrorCode = errorCode; Description = new Java.Lang.String(description); }
		public ClientError ErrorCode { get; }
		public Java.Lang.ICharSequence Description { get; }
		public string DescriptionFormatted => Description?.ToString();
	}

	public class WebResourceResponse : Java.Lang.Object
	{
		public WebResourceResponse(string mimeType, string encoding, System.IO.Stream data) { MimeType = mimeType; Encoding = encoding; Data = data; StatusCode = 200; ReasonPhrase = "OK"; }
		public WebResourceResponse(string mimeType, string encoding, int statusCode, string reasonPhrase, IDictionary<string, string> responseHeaders, System.IO.Stream data)
		{
			MimeType = mimeType; Encoding = encoding; StatusCode = statusCode; ReasonPhrase = reasonPhrase; ResponseHeaders = responseHeaders; Data = data;
		}
		public string MimeType { get; }
		public string Encoding { get; }
		public int StatusCode { get; }
		public string ReasonPhrase { get; }
		public IDictionary<string, string> ResponseHeaders { get; }
		public System.IO.Stream Data { get; }
	}

	public class ConsoleMessage : Java.Lang.Object
	{
		public enum MessageLevel { Tip, Log, Warning, Error, Debug }
		public ConsoleMessage(string message, string sourceId, int lineNumber, MessageLevel messageLevel)
		{
			_message = message; _sourceId = sourceId; _lineNumber = lineNumber; _level = messageLevel;
		}
		private readonly string _message;
		private readonly string _sourceId;
		private readonly int _lineNumber;
		private readonly MessageLevel _level;
		public string Message() => _message;
		public string SourceId() => _sourceId;
		public int LineNumber() => _lineNumber;
		public MessageLevel MessageLevelValue => _level;
	}

	public class SslErrorHandler : Handler
	{
		public bool? Proceeded { get; private set; }
		public virtual void Proceed() => Proceeded = true;
		public virtual void Cancel() => Proceeded = false;
	}

	public class HttpAuthHandler : Handler
	{
		public (string user, string password)? Credentials { get; private set; }
		public bool Cancelled { get; private set; }
		public virtual void Proceed(string username, string password) => Credentials = (username, password);
		public virtual void Cancel() => Cancelled = true;
	}

	public abstract class ClientCertRequest : Java.Lang.Object
	{
		public abstract string Host { get; }
		public abstract int Port { get; }
		public abstract void Cancel();
		public abstract void Ignore();
	}

	public abstract class RenderProcessGoneDetail : Java.Lang.Object
	{
		public abstract bool DidCrash();
	}

	public abstract class SafeBrowsingResponse : Java.Lang.Object
	{
		public abstract void BackToSafety(bool report);
		public abstract void Proceed(bool report);
		public abstract void ShowInterstitial(bool allowReporting);
	}

	public class WebSettings : Java.Lang.Object
	{
		public bool JavaScriptEnabled { get; set; }
		public bool DomStorageEnabled { get; set; }
		public bool DatabaseEnabled { get; set; }
		public bool LoadWithOverviewMode { get; set; }
		public bool UseWideViewPort { get; set; }
		public bool BuiltInZoomControls { get; set; }
		public bool DisplayZoomControls { get; set; }
		public bool AllowFileAccess { get; set; }
		public bool AllowContentAccess { get; set; }
		public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
		public bool MediaPlaybackRequiresUserGesture { get; set; } = true;
		public bool AppCacheEnabled { get; private set; }
		/// <summary>
		/// A fixed user agent string; on Android the default comes from the device's WebView and
		/// differs from one device to another.
		/// </summary>
		public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 14) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Mobile Safari/537.36";
		public CacheModes CacheMode { get; set; } = CacheModes.Default;
		public MixedContentHandling MixedContentMode { get; set; } = MixedContentHandling.NeverAllow;
		public int TextZoom { get; set; } = 100;
		public void SetAppCacheEnabled(bool flag) => AppCacheEnabled = flag;
		public void SetSupportZoom(bool support) => SupportZoom = support;
		public bool SupportZoom { get; private set; } = true;
		public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;
		public bool SupportMultipleWindows { get; private set; }
	}

	/// <summary>The cookies of web views, by URL.</summary>
	public class CookieManager : Java.Lang.Object
	{
		private readonly System.Net.CookieContainer _cookies = new System.Net.CookieContainer();
		public static CookieManager Instance { get; } = new CookieManager();

		public System.Net.CookieContainer Container => _cookies;
		public bool AcceptCookie { get; private set; } = true;
		public void SetAcceptCookie(bool accept) => AcceptCookie = accept;
		/// <summary>
		/// Does nothing in this stub; Android records for each web view whether third-party cookies
		/// are accepted.
		/// </summary>
		public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { }
		public void SetCookie(string url, string value) => _cookies.SetCookies(new System.Uri(url), value);
		public string GetCookie(string url) => _cookies.GetCookieHeader(new System.Uri(url)) is { Length: > 0 } c ? c : null;
		public void RemoveAllCookies(IValueCallback callback)
		{
			foreach (System.Net.Cookie cookie in _cookies.GetAllCookies()) cookie.Expired = true;
			// The callback always gets true here, while Android passes whether any cookie was
			// actually removed.
			callback?.OnReceiveValue(new Java.Lang.Boolean(true));
		}
		/// <summary>
		/// Empty here; Android writes the cookies to persistent storage.
		/// </summary>
		public void Flush() { }
	}

	/// <summary>Tells the host page's events; its default methods do what Android does.</summary>
	public class WebViewClient : Java.Lang.Object
	{
		public WebViewClient() { }
		protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
		public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
		public virtual WebResourceResponse ShouldInterceptRequest(WebView view, IWebResourceRequest request) => null;
		public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
		public virtual void OnPageFinished(WebView view, string url) { }
		public virtual void OnPageCommitVisible(WebView view, string url) { }
		public virtual void OnLoadResource(WebView view, string url) { }
		public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
		public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
		public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error)
		{
			if (request.IsForMainFrame) OnReceivedError(view, error.ErrorCode, error.Description?.ToString(), request.Url.ToString());
		}
		public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
		public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) => handler.Cancel();
		public virtual void OnReceivedHttpAuthRequest(WebView view, HttpAuthHandler handler, string host, string realm) => handler.Cancel();
		public virtual void OnReceivedClientCertRequest(WebView view, ClientCertRequest request) => request.Cancel();
		public virtual void OnReceivedLoginRequest(WebView view, string realm, string account, string args) { }
		public virtual void OnFormResubmission(WebView view, Message dontResend, Message resend) => dontResend?.SendToTarget();
		public virtual void OnTooManyRedirects(WebView view, Message cancelMsg, Message continueMsg) => cancelMsg?.SendToTarget();
		public virtual bool OnRenderProcessGone(WebView view, RenderProcessGoneDetail detail) => false;
		public virtual void OnSafeBrowsingHit(WebView view, IWebResourceRequest request, SafeBrowsingThreat threatType, SafeBrowsingResponse callback) => callback.ShowInterstitial(true);
	}

	public class WebChromeClient : Java.Lang.Object
	{
		public WebChromeClient() { }
		protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public virtual bool OnConsoleMessage(ConsoleMessage consoleMessage) => false;
		public virtual void OnProgressChanged(WebView view, int newProgress) { }
		public virtual void OnReceivedTitle(WebView view, string title) { }
		public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) => false;

		public abstract class FileChooserParams : Java.Lang.Object
		{
			public enum FileChooserMode { Open = 0, OpenMultiple = 1, Save = 3 }

			public abstract string[] GetAcceptTypes();
			public abstract FileChooserMode Mode { get; }
			public abstract bool IsCaptureEnabled { get; }
			public abstract Intent CreateIntent();

			/// <summary>The URIs that a file-choosing activity's result carries (its data, or its clip data items).</summary>
			public static Android.Net.Uri[] ParseResult(int resultCode, Intent data)
			{
				if (resultCode != (int)Android.App.Result.Ok || data == null) return null;
				if (data.Data != null) return new[] { data.Data };
				if (data.ClipData != null) return Enumerable.Range(0, data.ClipData.ItemCount).Select(i => Android.Net.Uri.Parse(data.ClipData.GetItemText(i))).ToArray();
				return null;
			}
		}
	}

	/// <summary>A file-chooser request made by a page (what a WebView passes to OnShowFileChooser).</summary>
	internal sealed class FileChooserRequest : WebChromeClient.FileChooserParams
	{
		private readonly string[] _acceptTypes;
		public FileChooserRequest(string[] acceptTypes, FileChooserMode mode) { _acceptTypes = acceptTypes; Mode = mode; }
		public override string[] GetAcceptTypes() => _acceptTypes;
		public override FileChooserMode Mode { get; }
		public override bool IsCaptureEnabled => false;
		public override Intent CreateIntent()
		{
			var intent = new Intent(Intent.ActionGetContent);
			intent.AddCategory(Intent.CategoryOpenable);
			intent.SetType(_acceptTypes.FirstOrDefault(t => !string.IsNullOrEmpty(t)) ?? "*/*");
			return intent;
		}
	}

	/// <summary>
	/// A web view without a rendering engine: it fetches the page over HTTP to report the load (started, finished, errors,
	/// history); scripts go to ScriptEngine (set by the host) and the JavaScript interfaces are kept by name.
	/// </summary>
	[Register("android/webkit/WebView")]
	public class WebView : Android.Widget.AbsoluteLayout
	{
		private static readonly HttpClient _http = new HttpClient(new HttpClientHandler { CookieContainer = CookieManager.Instance.Container, UseCookies = true });
		private readonly List<string> _history = new List<string>();
		private int _index = -1;
		private readonly Dictionary<string, Java.Lang.Object> _javascriptInterfaces = new Dictionary<string, Java.Lang.Object>();
		private WebViewClient _client = new WebViewClient();
		private WebChromeClient _chromeClient = new WebChromeClient();
		private int _loadNumber;

		public WebView(Context context) : this(context, null) { }
		public WebView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
		public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>Runs a script for a web view and gives its result as JSON ("null" when nothing is set).</summary>
		public static Func<WebView, string, string> ScriptEngine { get; set; }

		public WebSettings Settings { get; } = new WebSettings();
		public string Url => _index >= 0 ? _history[_index] : null;
		public string OriginalUrl => Url;
		public string Title { get; private set; }
		public int Progress { get; private set; }
		public WebViewClient WebViewClient => _client;
		public WebChromeClient WebChromeClient => _chromeClient;
		public IReadOnlyDictionary<string, Java.Lang.Object> JavascriptInterfaces => _javascriptInterfaces;
		public List<string> EvaluatedScripts { get; } = new List<string>();

		/// <summary>
		/// Ignored in this stub; on Android it turns on remote debugging of web contents.
		/// </summary>
		public static void SetWebContentsDebuggingEnabled(bool enabled) { }

		public void SetWebViewClient(WebViewClient client) => _client = client ?? new WebViewClient();
		public void SetWebChromeClient(WebChromeClient client) => _chromeClient = client ?? new WebChromeClient();

		public void AddJavascriptInterface(Java.Lang.Object @object, string name) => _javascriptInterfaces[name] = @object;
		public void RemoveJavascriptInterface(string name) => _javascriptInterfaces.Remove(name);

		public void LoadUrl(string url) => LoadUrl(url, null);

		public void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
		{
			// An empty address loads nothing.
			if (string.IsNullOrEmpty(url)) return;
			if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
			{
				EvaluateJavascript(url.Substring("javascript:".Length), null);
				return;
			}
			if (_index < _history.Count - 1) _history.RemoveRange(_index + 1, _history.Count - _index - 1);
			_history.Add(url);
			_index = _history.Count - 1;
			Load(url, false, additionalHttpHeaders);
		}

		public void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

		public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
		{
			var url = historyUrl ?? baseUrl ?? "about:blank";
			_history.Add(url);
			_index = _history.Count - 1;
			var number = ++_loadNumber;
			Post(() =>
			{
				if (number != _loadNumber) return;
				_client.OnPageStarted(this, url, null);
				_client.DoUpdateVisitedHistory(this, url, false);
				Progress = 100;
				_chromeClient.OnProgressChanged(this, 100);
				_client.OnPageFinished(this, url);
			});
		}

		public void Reload()
		{
			if (Url != null) Load(Url, true, null);
		}

		/// <summary>
		/// Only bumps the load number, so the pending callbacks of the current load are dropped.
		/// The HTTP request itself runs on, whereas Android stops the load.
		/// </summary>
		public void StopLoading() => _loadNumber++;

		public bool CanGoBack() => _index > 0;
		public bool CanGoForward() => _index < _history.Count - 1;

		public void GoBack()
		{
			if (!CanGoBack()) return;
			_index--;
			Load(_history[_index], false, null);
		}

		public void GoForward()
		{
			if (!CanGoForward()) return;
			_index++;
			Load(_history[_index], false, null);
		}

		public void ClearHistory()
		{
			if (_index < 0) return;
			var current = _history[_index];
			_history.Clear();
			_history.Add(current);
			_index = 0;
		}

		/// <summary>
		/// These three do nothing here. Android clears the resource cache, and pauses or resumes
		/// the view's processing.
		/// </summary>
		public void ClearCache(bool includeDiskFiles) { }
		public void OnPause() { }
		public void OnResume() { }
		/// <summary>
		/// Only stops loading. Android also releases the view's internal state, after which the
		/// view must not be used.
		/// </summary>
		public void Destroy() => StopLoading();

		public void EvaluateJavascript(string script, IValueCallback resultCallback)
		{
			EvaluatedScripts.Add(script);
			var engine = ScriptEngine;
			Post(() =>
			{
				// With no ScriptEngine set, every script yields the JSON text null; Android runs
				// it in the page.
				var result = engine?.Invoke(this, script) ?? "null";
				resultCallback?.OnReceiveValue(new Java.Lang.String(result));
			});
		}

		/// <summary>Calls a method of a JavaScript interface as a page script would (only [JavascriptInterface] or [Export] methods).</summary>
		public object InvokeJavascriptInterface(string name, string method, params object[] args)
		{
			if (!_javascriptInterfaces.TryGetValue(name, out var target)) throw new InvalidOperationException($"'{name}' is not defined");
			var m = target.GetType().GetMethods().FirstOrDefault(x =>
				(x.GetCustomAttributes(typeof(JavascriptInterfaceAttribute), true).Any() && string.Equals(x.Name, method, StringComparison.OrdinalIgnoreCase))
				|| x.GetCustomAttributes(typeof(Java.Interop.ExportAttribute), true).Cast<Java.Interop.ExportAttribute>().Any(e => e.Name == method));
			if (m == null) throw new InvalidOperationException($"{name}.{method} is not a function");
			return m.Invoke(target, args);
		}

		private void Load(string url, bool isReload, IDictionary<string, string> headers)
		{
			var number = ++_loadNumber;
			var request = new WebResourceRequest(url, true);
			Post(() =>
			{
				if (number != _loadNumber) return;
				if (!isReload && _client.ShouldOverrideUrlLoading(this, request)) return;
				Progress = 0;
				_client.OnPageStarted(this, url, null);
				_client.DoUpdateVisitedHistory(this, url, isReload);
				_ = FetchAsync(url, headers, request, number);
			});
		}

		private async Task FetchAsync(string url, IDictionary<string, string> headers, IWebResourceRequest request, int number)
		{
			WebResourceError error = null;
			WebResourceResponse httpError = null;
			string title = null;
			try
			{
				// Only http and https addresses are fetched. File, about and data addresses finish
				// without being read, unlike Android, which loads their content, and any other
				// scheme reports an unsupported-scheme error.
				if (!System.Uri.TryCreate(url, UriKind.Absolute, out var uri)) error = new WebResourceError(ClientError.BadUrl, "net::ERR_INVALID_URL");
				else if (uri.Scheme == "http" || uri.Scheme == "https")
				{
					using var message = new HttpRequestMessage(HttpMethod.Get, uri);
					message.Headers.TryAddWithoutValidation("User-Agent", Settings.UserAgentString);
					if (headers != null) foreach (var h in headers) message.Headers.TryAddWithoutValidation(h.Key, h.Value);
					using var response = await _http.SendAsync(message).ConfigureAwait(false);
					var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					var m = System.Text.RegularExpressions.Regex.Match(body, "<title[^>]*>(.*?)</title>", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
					if (m.Success) title = System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim());
					if ((int)response.StatusCode >= 400)
						httpError = new WebResourceResponse(response.Content.Headers.ContentType?.MediaType, response.Content.Headers.ContentType?.CharSet, (int)response.StatusCode, response.ReasonPhrase, response.Headers.ToDictionary(h => h.Key, h => string.Join(",", h.Value)), new System.IO.MemoryStream());
				}
				else if (uri.Scheme != "file" && uri.Scheme != "about" && uri.Scheme != "data")
					error = new WebResourceError(ClientError.UnsupportedScheme, "net::ERR_UNKNOWN_URL_SCHEME");
			}
			catch (HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound)
			{
				error = new WebResourceError(ClientError.HostLookup, "net::ERR_NAME_NOT_RESOLVED");
			}
			catch (HttpRequestException e) when (e.InnerException is System.Security.Authentication.AuthenticationException)
			{
				error = new WebResourceError(ClientError.FailedSslHandshake, "net::ERR_SSL_PROTOCOL_ERROR");
			}
			catch (HttpRequestException)
			{
				error = new WebResourceError(ClientError.Connect, "net::ERR_CONNECTION_REFUSED");
			}
			catch (TaskCanceledException)
			{
				error = new WebResourceError(ClientError.Timeout, "net::ERR_TIMED_OUT");
			}
			Post(() =>
			{
				if (number != _loadNumber) return;
				if (error != null) _client.OnReceivedError(this, request, error);
				if (httpError != null) _client.OnReceivedHttpError(this, request, httpError);
				if (title != null)
				{
					Title = title;
					_chromeClient.OnReceivedTitle(this, title);
				}
				Progress = 100;
				_chromeClient.OnProgressChanged(this, 100);
				_client.OnPageCommitVisible(this, url);
				_client.OnPageFinished(this, url);
			});
		}
	}

	/// <summary>Maps file extensions to MIME types (a fixed table of common types).</summary>
	public sealed class MimeTypeMap : Java.Lang.Object
	{
		/// <summary>
		/// A short fixed table. Android's map knows many more types, so a lookup of another
		/// extension gives null here but may succeed on a device.
		/// </summary>
		private static readonly Dictionary<string, string> _types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			["txt"] = "text/plain", ["csv"] = "text/csv", ["html"] = "text/html", ["htm"] = "text/html", ["pdf"] = "application/pdf",
			["json"] = "application/json", ["zip"] = "application/zip", ["png"] = "image/png", ["jpg"] = "image/jpeg",
			["jpeg"] = "image/jpeg", ["gif"] = "image/gif", ["webp"] = "image/webp", ["bmp"] = "image/bmp", ["mp4"] = "video/mp4",
			["mp3"] = "audio/mpeg", ["doc"] = "application/msword", ["xls"] = "application/vnd.ms-excel",
			["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
			["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
		};

		public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

		public static string GetFileExtensionFromUrl(string url)
		{
			if (string.IsNullOrEmpty(url)) return string.Empty;
			// Android's version returns an empty string when the file name has characters outside
			// a small allowed set; this stub takes any name.
			var path = url.Split('#')[0].Split('?')[0];
			var name = path.Substring(path.LastIndexOf('/') + 1);
			var dot = name.LastIndexOf('.');
			return dot >= 0 ? name.Substring(dot + 1) : string.Empty;
		}

		public string GetMimeTypeFromExtension(string extension) => extension != null && _types.TryGetValue(extension, out var type) ? type : null;

		public string GetExtensionFromMimeType(string mimeType) => mimeType == null ? null : _types.FirstOrDefault(p => p.Value == mimeType).Key;
	}
}

namespace Android.Widget
{
	/// <summary>
	/// Derives from FrameLayout here, so children are placed by gravity. Android's AbsoluteLayout
	/// places each child at the x and y of its layout parameters.
	/// </summary>
	[Register("android/widget/AbsoluteLayout")]
	public class AbsoluteLayout : FrameLayout
	{
		public AbsoluteLayout(Context context) : base(context) { }
		public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public AbsoluteLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
	}
}

namespace Android.OS
{
	/// <summary>A message for a handler: SendToTarget runs the handler's callback for it.</summary>
	public sealed class Message : Java.Lang.Object
	{
		public int What { get; set; }
		public Java.Lang.Object Obj { get; set; }
		public Handler Target { get; set; }
		public Action Callback { get; set; }
		public static Message Obtain() => new Message();
		public static Message Obtain(Handler h, int what) => new Message { Target = h, What = what };
		public void SendToTarget()
		{
			// Only a message with a Callback does anything here, and a missing Target falls back
			// to a main-looper handler. Android hands every message to its target and throws when
			// there is none.
			if (Callback != null) (Target ?? new Handler(Looper.MainLooper)).Post(Callback);
		}
	}
}
