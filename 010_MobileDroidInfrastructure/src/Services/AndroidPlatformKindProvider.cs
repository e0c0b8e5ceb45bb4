/*
 * Answers platform questions for Android. Every iOS and Mac check is false. The request strings
 * use the platform name, except the session data request, which uses the upper-case form.
 */
using Mobile.ViewModels.Services;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton, typeof(IPlatformKindProvider))]
	public class AndroidPlatformKindProvider : IPlatformKindProvider
	{
		private const string Android = "Android";

		public bool IsAndroid => true;

		public bool IsIos => false;

		public bool IsIos13OrAbove => false;

		public bool IsMac => false;

		public string GetStringForGetRequest() => Android;

		public string GetStringForRequest() => Android;

		/// <summary>
		/// The application type the session data request reports.
		/// </summary>
		public string GetStringForSessionDataRequest() => "ANDROID";
	}
}
