using System.IO;

using Com.Airbnb.Lottie;

using Mobile.Domain.Application.Themes;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Plays the Lottie animation from the assets file named by the source. With the dark postfix, a
/// dark theme plays the "_dark" variant of the file (name_dark.json for name.json). Null or empty
/// stops the animation.
/// </summary>
public sealed class LottieAnimationBinding : AndroidTargetBinding<LottieAnimationView, string?>
{
	private const string DarkPostfix = "_dark";

	private readonly bool _useDarkPostfixForFileName;

	public LottieAnimationBinding(LottieAnimationView target, bool useDarkPostfixForFileName) : base(target)
		=> _useDarkPostfixForFileName = useDarkPostfixForFileName;

	protected override void SetValueImpl(LottieAnimationView target, string? value)
	{
		if (string.IsNullOrEmpty(value))
		{
			target.CancelAnimation();
			return;
		}

		var fileName = value;
		if (_useDarkPostfixForFileName && target.Context?.GetTheme() == Theme.Dark)
		{
			var extension = Path.GetExtension(value);
			fileName = value.Substring(0, value.Length - extension.Length) + DarkPostfix + extension;
		}

		target.SetAnimation(fileName);
		target.PlayAnimation();
	}
}
