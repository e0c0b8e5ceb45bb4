// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
	/// <summary>A URI: the parts are read from the string as given.</summary>
	public sealed class Uri : Java.Lang.Object, IParcelable
	{
		private readonly string _value;

		private Uri(string value) { _value = value; }

		/// <summary>
		/// A null string throws ArgumentNullException in this stub, where Android's Uri.parse
		/// throws NullPointerException.
		/// </summary>
		public static Uri Parse(string uriString) => uriString == null ? throw new ArgumentNullException(nameof(uriString)) : new Uri(uriString);
		public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
		public static Uri Empty { get; } = new Uri(string.Empty);

		private System.Uri Parsed => System.Uri.TryCreate(_value, UriKind.Absolute, out var u) ? u : null;

		public string Scheme => _value.IndexOf(':') is var i && i > 0 && _value.Substring(0, i).All(c => char.IsLetterOrDigit(c) || c == '+' || c == '-' || c == '.') ? _value.Substring(0, i) : null;
		public string Host => Parsed?.Host;
		public int Port => Parsed?.IsDefaultPort == false ? Parsed.Port : -1;
		public string Authority => Parsed?.Authority;
		public string Path => Parsed != null ? System.Uri.UnescapeDataString(Parsed.AbsolutePath) : (_value.Split('?', '#')[0] is var p && Scheme != null ? p.Substring(Scheme.Length + 1) : _value.Split('?', '#')[0]);
		public string EncodedPath => Parsed?.AbsolutePath;
		public string Query => Parsed?.Query.TrimStart('?') is { Length: > 0 } q ? System.Uri.UnescapeDataString(q) : null;
		public string EncodedQuery => Parsed?.Query.TrimStart('?') is { Length: > 0 } q ? q : null;
		public string Fragment => Parsed?.Fragment.TrimStart('#') is { Length: > 0 } f ? f : null;
		public string LastPathSegment => PathSegments.LastOrDefault();
		public IList<string> PathSegments => (Path ?? string.Empty).Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
		public bool IsAbsolute => Scheme != null;

		public string GetQueryParameter(string key)
		{
			var query = EncodedQuery;
			if (query == null) return null;
			foreach (var pair in query.Split('&'))
			{
				var eq = pair.IndexOf('=');
				var name = System.Uri.UnescapeDataString(eq < 0 ? pair : pair.Substring(0, eq));
				if (name == key) return eq < 0 ? string.Empty : System.Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
			}
			return null;
		}

		public override string ToString() => _value;
		public override bool Equals(object obj) => obj is Uri other && other._value == _value;
		public override int GetHashCode() => _value.GetHashCode();
	}

	public enum NetCapability { Mms = 0, Internet = 12, NotRestricted = 13, Trusted = 14, NotVpn = 15, Validated = 16, NotRoaming = 18, NotMetered = 11, NotSuspended = 21 }

	public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3, Vpn = 4 }

	public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9, Vpn = 17 }

	/// <summary>A network of the host: one of its network interfaces that is up.</summary>
	public sealed class Network : Java.Lang.Object
	{
		internal Network(NetworkInterface networkInterface)
		{
			Interface = networkInterface;
			NetworkHandle = Math.Abs((long)networkInterface.Id.GetHashCode()) + 1;
		}

		internal NetworkInterface Interface { get; }
		public long NetworkHandle { get; }
		public override bool Equals(object obj) => obj is Network other && other.Interface.Id == Interface.Id;
		public override int GetHashCode() => Interface.Id.GetHashCode();
		public override string ToString() => NetworkHandle.ToString();
	}

	public sealed class NetworkCapabilities : Java.Lang.Object
	{
		private readonly HashSet<NetCapability> _capabilities;
		private readonly HashSet<TransportType> _transports;

		internal NetworkCapabilities(NetworkInterface ni)
		{
			_transports = new HashSet<TransportType>
			{
				ni.NetworkInterfaceType switch
				{
					NetworkInterfaceType.Wireless80211 => TransportType.Wifi,
					NetworkInterfaceType.Ppp or NetworkInterfaceType.Tunnel => TransportType.Vpn,
					NetworkInterfaceType.Wwanpp or NetworkInterfaceType.Wwanpp2 => TransportType.Cellular,
					_ => TransportType.Ethernet
				}
			};
			_capabilities = new HashSet<NetCapability> { NetCapability.Internet, NetCapability.NotRestricted, NetCapability.Trusted, NetCapability.NotRoaming, NetCapability.NotSuspended };
			if (!_transports.Contains(TransportType.Vpn)) _capabilities.Add(NetCapability.NotVpn);
			if (!_transports.Contains(TransportType.Cellular)) _capabilities.Add(NetCapability.NotMetered);
			if (ni.OperationalStatus == OperationalStatus.Up && ni.GetIPProperties().GatewayAddresses.Count > 0) _capabilities.Add(NetCapability.Validated);
			var speedKbps = ni.Speed > 0 ? (int)Math.Min(int.MaxValue, ni.Speed / 1000) : 0;
			LinkDownstreamBandwidthKbps = speedKbps;
			LinkUpstreamBandwidthKbps = speedKbps;
		}

		public bool HasCapability(NetCapability capability) => _capabilities.Contains(capability);
		public bool HasTransport(TransportType transportType) => _transports.Contains(transportType);
		public int LinkDownstreamBandwidthKbps { get; }
		public int LinkUpstreamBandwidthKbps { get; }
		public int SignalStrength => int.MinValue;
	}

	public sealed class LinkProperties : Java.Lang.Object
	{
		internal LinkProperties(NetworkInterface ni) { InterfaceName = ni.Name; }
		public string InterfaceName { get; }
	}

	public sealed class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo(NetworkCapabilities caps)
		{
			IsConnected = true;
			Type = caps.HasTransport(TransportType.Wifi) ? ConnectivityType.Wifi : caps.HasTransport(TransportType.Cellular) ? ConnectivityType.Mobile : ConnectivityType.Ethernet;
		}
		public bool IsConnected { get; }
		public ConnectivityType Type { get; }
	}

	public sealed class NetworkRequest : Java.Lang.Object
	{
		public sealed class Builder : Java.Lang.Object
		{
			private readonly NetworkRequest _request = new NetworkRequest();
			public Builder AddCapability(NetCapability capability) { _request.Capabilities.Add(capability); return this; }
			/// <summary>
			/// The transport type is ignored in this stub, so the built request holds only
			/// capabilities, whereas Android restricts the request to networks using that
			/// transport.
			/// </summary>
			public Builder AddTransportType(TransportType transportType) => this;
			public NetworkRequest Build() => _request;
		}
		public ISet<NetCapability> Capabilities { get; } = new HashSet<NetCapability>();
	}

	/// <summary>The host's networks: the interfaces that are up (loopback aside); callbacks hear of changes of the host's addresses.</summary>
	public class ConnectivityManager : Java.Lang.Object
	{
		private readonly List<NetworkCallback> _callbacks = new List<NetworkCallback>();
		private Network _lastDefault;

		public ConnectivityManager()
		{
			NetworkChange.NetworkAddressChanged += (s, e) => Refresh();
			NetworkChange.NetworkAvailabilityChanged += (s, e) => Refresh();
		}

		private static IEnumerable<NetworkInterface> Up() => NetworkInterface.GetAllNetworkInterfaces()
			.Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);

		public Network ActiveNetwork
		{
			get
			{
				var up = Up().ToList();
				var best = up.FirstOrDefault(n => n.GetIPProperties().GatewayAddresses.Count > 0) ?? up.FirstOrDefault();
				return best == null ? null : new Network(best);
			}
		}

		public Network[] GetAllNetworks() => Up().Select(n => new Network(n)).ToArray();
		public NetworkInfo ActiveNetworkInfo => ActiveNetwork is { } n ? new NetworkInfo(new NetworkCapabilities(n.Interface)) : null;
		public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities(network.Interface);
		public LinkProperties GetLinkProperties(Network network) => network == null ? null : new LinkProperties(network.Interface);

		public void RegisterDefaultNetworkCallback(NetworkCallback networkCallback)
		{
			lock (_callbacks) _callbacks.Add(networkCallback);
			var network = ActiveNetwork;
			new Handler(Looper.MainLooper).Post(() =>
			{
				// When no network is up, this stub calls OnUnavailable at registration, whereas
				// Android calls OnUnavailable only for a requestNetwork call that cannot be met,
				// not for a default-network callback.
				if (network == null) networkCallback.OnUnavailable();
				else Announce(networkCallback, network);
			});
			_lastDefault = network;
		}

		/// <summary>
		/// The request is ignored in this stub, so the callback follows only the default network.
		/// Android instead matches the request against every network and reports each network that
		/// satisfies it.
		/// </summary>
		public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback) => RegisterDefaultNetworkCallback(networkCallback);

		public void UnregisterNetworkCallback(NetworkCallback networkCallback)
		{
			lock (_callbacks) _callbacks.Remove(networkCallback);
		}

		private static void Announce(NetworkCallback callback, Network network)
		{
			callback.OnAvailable(network);
			callback.OnCapabilitiesChanged(network, new NetworkCapabilities(network.Interface));
			callback.OnLinkPropertiesChanged(network, new LinkProperties(network.Interface));
			callback.OnBlockedStatusChanged(network, false);
		}

		private void Refresh()
		{
			var now = ActiveNetwork;
			var before = _lastDefault;
			_lastDefault = now;
			List<NetworkCallback> callbacks;
			lock (_callbacks) callbacks = _callbacks.ToList();
			new Handler(Looper.MainLooper).Post(() =>
			{
				foreach (var cb in callbacks)
				{
					if (before != null && !Equals(before, now)) cb.OnLost(before);
					if (now != null) Announce(cb, now);
				}
			});
		}

		public class NetworkCallback : Java.Lang.Object
		{
			public virtual void OnAvailable(Network network) { }
			public virtual void OnLosing(Network network, int maxMsToLive) { }
			public virtual void OnLost(Network network) { }
			public virtual void OnUnavailable() { }
			public virtual void OnCapabilitiesChanged(Network network, NetworkCapabilities networkCapabilities) { }
			public virtual void OnLinkPropertiesChanged(Network network, LinkProperties linkProperties) { }
			public virtual void OnBlockedStatusChanged(Network network, bool blocked) { }
		}
	}
}

namespace Android.Net.Http
{
	public enum SslErrorType { NotYetValid = 0, Expired = 1, IdMismatch = 2, Untrusted = 3, DateInvalid = 4, Invalid = 5 }

	public class SslError : Java.Lang.Object
	{
		public SslError(SslErrorType error, string url) { PrimaryError = error; Url = url; }
		public SslErrorType PrimaryError { get; }
		public string Url { get; }
	}
}

namespace Android.Accounts
{
	public class Account : Java.Lang.Object, IParcelable
	{
		public Account(string name, string type) { Name = name; Type = type; }
		public string Name { get; }
		public string Type { get; }
		public override bool Equals(object obj) => obj is Account a && a.Name == Name && a.Type == Type;
		public override int GetHashCode() => (Name + "/" + Type).GetHashCode();
	}

	public class OperationCanceledException : Java.Lang.Exception
	{
		public OperationCanceledException(string message) : base(message) { }
	}

	public class AuthenticatorException : Java.Lang.Exception
	{
		public AuthenticatorException(string message) : base(message) { }
	}

	public interface IAccountManagerFuture : IJavaObject
	{
		bool IsDone { get; }
		bool IsCancelled { get; }
		bool Cancel(bool mayInterruptIfRunning);
		Java.Lang.Object GetResult(long timeout, Java.Util.Concurrent.TimeUnit unit);
		System.Threading.Tasks.Task<Java.Lang.Object> GetResultAsync(long timeout, Java.Util.Concurrent.TimeUnit unit);
	}

	/// <summary>
	/// The accounts on the device and their authenticators: the host adds accounts and registers, per account type, the
	/// function that issues tokens.
	/// </summary>
	public class AccountManager : Java.Lang.Object
	{
		public const string KeyAuthtoken = "authtoken";
		public const string KeyAccountName = "authAccount";
		public const string KeyAccountType = "accountType";

		private static readonly List<Account> _accounts = new List<Account>();
		private static readonly Dictionary<string, Func<Account, string, string>> _authenticators = new Dictionary<string, Func<Account, string, string>>();

		public static AccountManager Get(Content.Context context) => (AccountManager)context.GetSystemService(Content.Context.AccountService);

		public static void RegisterAuthenticator(string accountType, Func<Account, string, string> issueToken)
		{
			lock (_authenticators) _authenticators[accountType] = issueToken;
		}

		/// <summary>
		/// The password and userdata are dropped in this stub, whereas Android stores both with the
		/// account. Only the account's presence is kept, in a list shared by every AccountManager
		/// in the process.
		/// </summary>
		public bool AddAccountExplicitly(Account account, string password, Bundle userdata)
		{
			lock (_accounts)
			{
				if (_accounts.Contains(account)) return false;
				_accounts.Add(account);
				return true;
			}
		}

		public Account[] GetAccountsByType(string type)
		{
			lock (_accounts) return _accounts.Where(a => type == null || a.Type == type).ToArray();
		}

		public Account[] Accounts => GetAccountsByType(null);

		public IAccountManagerFuture GetAuthToken(Account account, string authTokenType, Bundle options, App.Activity activity, IAccountManagerCallback callback, Handler handler)
		{
			var future = new Future(() =>
			{
				Func<Account, string, string> issue;
				lock (_authenticators) _authenticators.TryGetValue(account.Type ?? string.Empty, out issue);
				if (issue == null) throw new AuthenticatorException("bind failure: no authenticator for type " + account.Type);
				var result = new Bundle();
				result.PutString(KeyAccountName, account.Name);
				result.PutString(KeyAccountType, account.Type);
				result.PutString(KeyAuthtoken, issue(account, authTokenType));
				return result;
			});
			if (callback != null) future.Task.ContinueWith(_ => (handler ?? new Handler(Looper.MainLooper)).Post(() => callback.Run(future)));
			return future;
		}

		private sealed class Future : Java.Lang.Object, IAccountManagerFuture
		{
			private readonly System.Threading.CancellationTokenSource _cancel = new System.Threading.CancellationTokenSource();

			public Future(Func<Bundle> work) { Task = System.Threading.Tasks.Task.Run(() => (Java.Lang.Object)work()); }

			public System.Threading.Tasks.Task<Java.Lang.Object> Task { get; }
			public bool IsDone => Task.IsCompleted;
			public bool IsCancelled => _cancel.IsCancellationRequested;

			public bool Cancel(bool mayInterruptIfRunning)
			{
				if (Task.IsCompleted) return false;
				_cancel.Cancel();
				return true;
			}

			public Java.Lang.Object GetResult(long timeout, Java.Util.Concurrent.TimeUnit unit) => GetResultAsync(timeout, unit).GetAwaiter().GetResult();

			public async System.Threading.Tasks.Task<Java.Lang.Object> GetResultAsync(long timeout, Java.Util.Concurrent.TimeUnit unit)
			{
				var delay = System.Threading.Tasks.Task.Delay(unit.ToTimeSpan(timeout), _cancel.Token);
				var done = await System.Threading.Tasks.Task.WhenAny(Task, delay).ConfigureAwait(false);
				if (_cancel.IsCancellationRequested) throw new OperationCanceledException("cancelled");
				if (done != Task) throw new OperationCanceledException("timed out");
				return await Task.ConfigureAwait(false);
			}
		}
	}

	public interface IAccountManagerCallback : IJavaObject
	{
		void Run(IAccountManagerFuture future);
	}
}
