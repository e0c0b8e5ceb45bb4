/*
 * Converts between Argb colors and their ColorMemento form, copying the A, R, G and B channels one
 * to one, so a round trip gives the same color.
 */
using Core.Tools.System;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Extensions
{
	public static class ColorMementoExtensions
	{
		public static ColorMemento ToColorMemento(this Argb argb)
		{
			return new ColorMemento { A = argb.A, R = argb.R, G = argb.G, B = argb.B };
		}

		public static Argb ToArgb(this ColorMemento colorMemento)
		{
			return Argb.From(colorMemento.A, colorMemento.R, colorMemento.G, colorMemento.B);
		}
	}
}
