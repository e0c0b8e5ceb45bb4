/*
 * Switches a TextView's typeface by a bool: true swaps the typeface captured at construction for
 * the entry after it in _map, and false restores the captured one.
 */
using System;

using Android.Graphics;
using Android.Widget;

using Core.Binding;
using Core.Tools.Application;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Bindings;

public class TextViewIsSelectedFontFamilyBinding : AndroidTargetBinding<TextView, bool>
{
	private readonly Typeface? _defaultTypeface;

	/// <summary>
	/// Order matters: a captured typeface found at position i is replaced by the one at position i
	/// + 1 when selected.
	/// </summary>
	private readonly Typeface[] _map =
	[
		Typeface.Create(Android.App.Application.Context.Resources!.GetString(Resource.String.res_Mobile_Droid_Font_Font_Family_Bold_Title_Small), TypefaceStyle.Normal),
		Typeface.Create(Android.App.Application.Context.Resources!.GetString(Resource.String.res_Mobile_Droid_Font_Font_Family_Light_Subtitle_Large), TypefaceStyle.Normal),
		Typeface.Create(Android.App.Application.Context.Resources!.GetString(Resource.String.res_Mobile_Droid_Font_Font_Family_Light_Subtitle_Large), TypefaceStyle.Bold),
	];

	public TextViewIsSelectedFontFamilyBinding(TextView target) : base(target) => _defaultTypeface = TextView.Typeface;

	private TextView TextView => Target!;

	protected override void SetValueImpl(TextView target, bool value)
	{
		// A negative index, where the captured typeface is not in _map, falls to the else branch
		// and keeps the default.
		var index = _map.IndexOf(_defaultTypeface);
		if (value && index >= 0 && index < _map.Length)
		{
			try
			{
				// When the captured typeface is the last entry, at index 2, index + 1 is 3 and
				// throws; the catch logs this and leaves the current typeface.
				var typeface = _map[index + 1];
				TextView.Typeface = typeface;
			}
			catch (IndexOutOfRangeException ex)
			{
				var logger = LoggerFactory.GetClassLogger(nameof(TextViewIsSelectedFontFamilyBinding));
				logger.Info($"Error handled. index={index}. View id = {TextView?.Id}");
				logger.Info(ex, "IndexOutOfRangeException in binding");
				logger.DevError("Index out of range in binding.");
			}
		}
		else
		{
			TextView.Typeface = _defaultTypeface;
		}
	}
}
