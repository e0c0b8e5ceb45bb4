using System;
using Android.Content;
using Android.Graphics;

namespace Mobile.Droid.miriNex.Views.Chart
{
	/// <summary>
	/// The glow shown at the left or right edge of a panel while the user pulls the chart past the
	/// end of its data. It fades out when the pull is released.
	/// </summary>
	public class ChartEdgeEffect : Java.Lang.Object
	{
		private const float MaxAlpha = 96;
		private const float GlowWidthFraction = 0.08f;
		private readonly Paint _paint = new();
		private int _width;
		private int _height;
		private float _pull;

		public ChartEdgeEffect(Context context)
		{
			_paint.Color = new Color(128, 128, 128, 0);
		}

		public bool IsFinished => _pull == 0;

		public void SetSize(int width, int height)
		{
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Pulls by the given fraction of the width: positive past the right edge, negative past
		/// the left edge.
		/// </summary>
		public void OnPull(float deltaDistance)
		{
			_pull = Math.Clamp(_pull + deltaDistance, -1f, 1f);
		}

		public void OnRelease()
		{
			_pull = 0;
		}

		public bool Draw(Canvas canvas)
		{
			if (IsFinished || _width == 0 || _height == 0)
			{
				return false;
			}

			_paint.Alpha = (int)(MaxAlpha * Math.Abs(_pull));
			float glowWidth = _width * GlowWidthFraction;
			if (_pull > 0)
			{
				canvas.DrawRect(_width - glowWidth, 0, _width, _height, _paint);
			}
			else
			{
				canvas.DrawRect(0, 0, glowWidth, _height, _paint);
			}

			return true;
		}
	}
}
