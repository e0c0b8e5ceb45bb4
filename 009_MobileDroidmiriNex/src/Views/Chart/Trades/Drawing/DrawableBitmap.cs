using Android.Content.Res;
using Android.Graphics;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	/// <summary>
	/// An icon of a trade label. Without a bitmap it takes no room.
	/// </summary>
	public sealed class DrawableBitmap : IDrawableItem
	{
		private Bitmap? _bitmap;

		public float Width => _bitmap?.Width ?? 0;

		public float Height => _bitmap?.Height ?? 0;

		public void SetBitmap(Bitmap bitmap) => _bitmap = bitmap;

		public IDrawableItem ApplyResources(Resources resources) => this;

		public void Draw(Canvas canvas, float x, float centerY)
		{
			if (_bitmap != null)
				canvas.DrawBitmap(_bitmap, x, centerY - _bitmap.Height / 2f, null);
		}
	}
}
