/*
 * Creates a DrawableText for a colour resource, measured through the text-bounds cache that the
 * caller passes in.
 */
using System.Collections.Generic;
using Android.Graphics;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Trades.Drawing
{
	public static class DrawableTextFactory
	{
		public static DrawableText Create(int colorResourceId, Dictionary<StringPaintKeyKey, Rect> textBoundsCache)
		{
			return new DrawableText(colorResourceId, textBoundsCache);
		}
	}
}
