/*
 * Renders text with one tappable link. The "{0}" in the pattern is replaced by the placeholder
 * text, and that text gets a clickable span that executes Command. The text is rebuilt whenever
 * the pattern, the placeholder or UnderlineText changes, but only once both strings are set.
 * Exceptions while building are logged with both inputs instead of being thrown.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using AndroidX.AppCompat.Widget;
using Core.Binding.Attributes;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Views.Controls.HtmlTextView.TagsAndStyles;
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Views.Controls
{
	[Register("mirinex.TextViewWithUrl")]
	public sealed class TextViewWithUrl : AppCompatTextView
	{
		private string _pattern;
		private string _urlPlaceholder;
		private bool _underlineText = true;

		public TextViewWithUrl(Context context) : base(context)
		{ }

		public TextViewWithUrl(Context context, IAttributeSet attrs) : base(context, attrs)
		{ }

		[SetToNullAfterBinding]
		public IMobileCommand Command { get; set; }

		public bool UnderlineText
		{
			get => _underlineText;

			set
			{
				_underlineText = value;
				SetText();
			}
		}

		public void SetPattern(string value)
		{
			_pattern = value;
			SetText();
		}

		public void SetUrlPlaceholder(string value)
		{
			_urlPlaceholder = value;
			SetText();
		}

		private void SetText()
		{
			if (_pattern == null || _urlPlaceholder == null)
			{
				return;
			}

			try
			{
				// For example, the pattern "Read {0} first" splits into "Read " and " first",
				// which produces "Read " + link + " first".
				var patternParts = _pattern.Split("{0}");

				var preUrlString = patternParts.First();
				var urlString = _urlPlaceholder;
				var postUrlString = patternParts.Last();

				var spannableUrl = new SpannableString(urlString);

				// The span covers exactly the placeholder text, and ExclusiveExclusive keeps it
				// from spreading onto the text appended around it.
				spannableUrl.SetSpan(new ActionUrlSpan(urlString, HandleUrlClicked, underlineText: _underlineText), 0, urlString.Length, SpanTypes.ExclusiveExclusive);

				var content = new SpannableStringBuilder();
				content.Append(preUrlString);
				content.Append(spannableUrl);
				content.Append(postUrlString);

				var content2 = new SpannableString(content);

				// LinkMovementMethod routes taps to the span; without it the link would not
				// respond.
				MovementMethod = LinkMovementMethod.Instance;
				TextFormatted = content2;
			}
			catch (Exception ex)
			{
				var scopedLogger = LoggerFactory.GetClassLogger(nameof(TextViewWithUrl));
				scopedLogger.Info($"pattern: `{_pattern}` placeholder: `{_urlPlaceholder}`");
				scopedLogger.Info(ex);
				scopedLogger.DevError("Exception during setting text with url");
			}
		}

		private void HandleUrlClicked()
		{
			// A tap while no command is set does nothing.
			Command?.Execute();
		}
	}
}
