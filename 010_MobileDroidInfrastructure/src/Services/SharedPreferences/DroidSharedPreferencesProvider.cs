/*
 * Opens shared preferences through the application context. A null name selects the package's
 * default file, the package name followed by "_preferences".
 */
using Android.Content;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	[Export(InstanceKind.Singleton, typeof(IDroidSharedPreferencesProvider))]
	public class DroidSharedPreferencesProvider : IDroidSharedPreferencesProvider
	{
		public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
		{
			var context = Android.App.Application.Context;
			return context?.GetSharedPreferences(name ?? context.PackageName + "_preferences", mode);
		}
	}
}
