using System.Collections.Concurrent;
using Android.Content;
using Android.Graphics;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// Bitmaps drawn once from drawable resources and kept for the life of the process, so the chart
	/// does not rasterise an icon on every frame. A drawable without an intrinsic size is drawn at
	/// 24 DIU.
	/// </summary>
	public static class BitmapCache
	{
		private const int DefaultSizeInDiu = 24;

		private static readonly ConcurrentDictionary<int, Bitmap> _bitmaps = new();

		public static Bitmap GetByVectorResourceId(Context context, int resourceId)
		{
			return _bitmaps.GetOrAdd(resourceId, id => CreateBitmap(context, id));
		}

		private static Bitmap CreateBitmap(Context context, int resourceId)
		{
			var drawable = context.GetDrawable(resourceId);
			var defaultSize = (int)DefaultSizeInDiu.ToPixels();
			var width = drawable.IntrinsicWidth > 0 ? drawable.IntrinsicWidth : defaultSize;
			var height = drawable.IntrinsicHeight > 0 ? drawable.IntrinsicHeight : defaultSize;

			var bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
			var canvas = new Canvas(bitmap);
			drawable.SetBounds(0, 0, width, height);
			drawable.Draw(canvas);

			return bitmap;
		}
	}
}
