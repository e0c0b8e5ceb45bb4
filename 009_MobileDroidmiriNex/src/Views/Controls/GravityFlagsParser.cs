/*
 * Turns a gravity string from layout attributes into GravityFlags, accepting only four fixed
 * start/end forms.
 */
using System;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Controls;

internal static class GravityFlagsParser
{
	internal static GravityFlags Parse(string value)
	{
		// CenterHorizontal is always kept, so "end|center_vertical" becomes CenterHorizontal | End
		// | CenterVertical.
		var result = GravityFlags.CenterHorizontal;

		switch (value)
		{
			case "start":
				result |= GravityFlags.Start;
				break;
			case "end":
				result |= GravityFlags.End;
				break;
			case "start|center_vertical":
				result |= GravityFlags.Start | GravityFlags.CenterVertical;
				break;
			case "end|center_vertical":
				result |= GravityFlags.End | GravityFlags.CenterVertical;
				break;
			default:
				// Any other string, null included, lands here and throws.
				throw new ArgumentException("Only 'start' and 'end' value are supported");
		}

		return result;
	}
}
