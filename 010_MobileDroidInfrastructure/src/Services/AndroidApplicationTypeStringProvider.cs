/*
 * Answers IApplicationTypeStringProvider with one fixed constant for the Android application, as a
 * singleton.
 */
using Core.Container;
using Mobile.Infrastructure.Server.Services;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IApplicationTypeStringProvider))]
	public class AndroidApplicationTypeStringProvider : IApplicationTypeStringProvider
	{
		public string
			ApplicationType =>
 "MIRINEX_ANDROID";
	}
}
