/*
 * Supplies the Android wording of platform-dependent strings, read from the localized string table
 * on each access.
 */
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Localization;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Localization
{
	[Export(InstanceKind.Singleton, typeof(IPlatformSpecificStringProvider))]
	public class DroidSpecificStringProvider : IPlatformSpecificStringProvider
	{
		public string AddOrRemoveSymbols => MobileStrings.Droid_AddOrRemoveSymbols;
	}
}
