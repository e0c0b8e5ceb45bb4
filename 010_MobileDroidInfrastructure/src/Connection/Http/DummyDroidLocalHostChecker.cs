using Mobile.Connection.Http;

namespace Mobile.Droid.Infrastructure.Connection.Http
{
	/// <summary>
	/// Does not resolve hosts: on the device every proxy host counts as not local.
	/// </summary>
	public class DummyDroidLocalHostChecker : ILocalHostChecker
	{
		public LocalHostCheckResult IsLocalHost(string url) => LocalHostCheckResult.HostNameIsNotLocal;
	}
}
