/*
 * Sets a TextView's text and turns the web URLs in it into blue, clickable links.
 */
using Android.Text.Method;
using Android.Text.Util;

using Android.Widget;

using Core.Binding;

namespace Mobile.Droid.miriNex.Bindings;

public class TextViewTextWithLinksBinding(TextView target) : AndroidTargetBinding<TextView, string>(target)
{
	protected override void SetValueImpl(TextView textView, string? text)
	{
		textView.Text = text;
		// Linkify scans the text just set, so it has to run after the assignment.
		// LinkMovementMethod makes the link spans respond to taps.
		_ = Linkify.AddLinks(textView, MatchOptions.WebUrls);
		textView.MovementMethod = LinkMovementMethod.Instance;
		textView.SetLinkTextColor(Android.Graphics.Color.Blue);
	}
}
