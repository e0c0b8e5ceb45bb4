using Android.App;
using Android.Graphics.Drawables;
using Mobile.Domain.Broker;
using Mobile.Infrastructure.Broker;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// Finds a broker logo among the app's drawables by name; null when there is no such bitmap drawable.
/// </summary>
public sealed class DroidImageFromCommonResourcesProvider : IImageFromCommonResourcesProvider
{
	public IBrokerLogo Get(string resourceName)
	{
		var context = Application.Context;
		var id = context.Resources.GetIdentifier(resourceName, "drawable", context.PackageName);
		if (id == 0)
			return null;

		var bitmap = (context.Resources.GetDrawable(id, null) as BitmapDrawable)?.Bitmap;
		return bitmap == null ? null : new DroidBitmapBrokerLogo(bitmap);
	}
}
