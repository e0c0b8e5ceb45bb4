// Stand-in for the Android platform: only the members this app calls, with plain behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Org.Xml.Sax;
using Math = System.Math;

namespace Android.Text
{
	[Flags]
	public enum SpanTypes
	{
		MarkMark = 17, MarkPoint = 18, PointMark = 33, PointPoint = 34, ExclusiveExclusive = 33, ExclusiveInclusive = 34,
		InclusiveExclusive = 17, InclusiveInclusive = 18, Paragraph = 51, Composing = 256, Intermediate = 512
	}

	[Flags]
	public enum InputTypes
	{
		Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, ClassDatetime = 4,
		TextFlagCapCharacters = 4096, TextFlagCapWords = 8192, TextFlagCapSentences = 16384, TextFlagAutoCorrect = 32768,
		TextFlagMultiLine = 131072, TextFlagNoSuggestions = 524288,
		TextVariationUri = 16, TextVariationEmailAddress = 32, TextVariationPassword = 128, TextVariationVisiblePassword = 144,
		TextVariationPersonName = 96, NumberFlagSigned = 4096, NumberFlagDecimal = 8192, NumberVariationPassword = 16,
		MaskClass = 15, MaskVariation = 4080, MaskFlags = 16773120
	}

	public interface ISpanned : ICharSequence
	{
		Java.Lang.Object[] GetSpans(int start, int end, Class type);
		int GetSpanStart(Java.Lang.Object tag);
		int GetSpanEnd(Java.Lang.Object tag);
		SpanTypes GetSpanFlags(Java.Lang.Object tag);
		int NextSpanTransition(int start, int limit, Class type);
	}

	public interface ISpannable : ISpanned
	{
		void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);
		void RemoveSpan(Java.Lang.Object what);
	}

	public interface IEditable : ISpannable, IAppendable
	{
		IEditable Append(ICharSequence text);
		IEditable Append(string text);
		IEditable Append(char text);
		IEditable Insert(int where, ICharSequence text);
		IEditable Delete(int st, int en);
		IEditable Replace(int st, int en, ICharSequence text);
		void Clear();
		IInputFilter[] GetFilters();
		void SetFilters(IInputFilter[] filters);
	}

	/// <summary>Text with spans: each span is an object over a range, with its flags.</summary>
	public abstract class SpannableBase : Java.Lang.Object, ISpannable
	{
		private protected readonly StringBuilder Chars;
		private protected readonly List<(Java.Lang.Object what, int start, int end, SpanTypes flags)> Spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

		private protected SpannableBase(ICharSequence source) : this(source?.ToString())
		{
			if (source is ISpanned spanned)
				foreach (var span in spanned.GetSpans(0, source.Length(), null))
					Spans.Add((span, spanned.GetSpanStart(span), spanned.GetSpanEnd(span), spanned.GetSpanFlags(span)));
		}

		private protected SpannableBase(string source) { Chars = new StringBuilder(source ?? string.Empty); }

		public char CharAt(int index) => Chars[index];
		public int Length() => Chars.Length;
		public ICharSequence SubSequenceFormatted(int start, int end)
		{
			var sub = new SpannableString(Chars.ToString(start, end - start));
			foreach (var s in Spans.Where(s => s.end > start && s.start < end))
				sub.SetSpan(s.what, Math.Max(0, s.start - start), Math.Min(end, s.end) - start, s.flags);
			return sub;
		}
		public IEnumerator<char> GetEnumerator() => Chars.ToString().GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		public override string ToString() => Chars.ToString();

		/// <summary>The spans of that class (all spans if null) that overlap the range (or touch it, for empty ranges and spans).</summary>
		public Java.Lang.Object[] GetSpans(int start, int end, Class type)
			=> Spans.Where(s => type == null || type.IsInstance(s.what))
				.Where(s => (s.start <= end && s.end >= start) && (s.start == s.end || start == end || (s.start < end && s.end > start)))
				.Select(s => s.what).ToArray();

		public int GetSpanStart(Java.Lang.Object tag) => Spans.FindIndex(s => s.what == tag) is var i && i >= 0 ? Spans[i].start : -1;
		public int GetSpanEnd(Java.Lang.Object tag) => Spans.FindIndex(s => s.what == tag) is var i && i >= 0 ? Spans[i].end : -1;
		public SpanTypes GetSpanFlags(Java.Lang.Object tag) => Spans.FindIndex(s => s.what == tag) is var i && i >= 0 ? Spans[i].flags : 0;

		public int NextSpanTransition(int start, int limit, Class type)
		{
			var next = Spans.Where(s => type == null || type.IsInstance(s.what))
				.SelectMany(s => new[] { s.start, s.end }).Where(p => p > start && p < limit);
			return next.Any() ? next.Min() : limit;
		}

		public virtual void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
		{
			// Android throws java.lang.IndexOutOfBoundsException for a bad range, but this stub
			// throws .NET's IndexOutOfRangeException, so catch clauses written for the Java type
			// will not see it.
			if (start < 0 || end > Chars.Length || start > end) throw new IndexOutOfRangeException($"setSpan ({start} ... {end}) ends beyond length {Chars.Length}");
			RemoveSpan(what);
			Spans.Add((what, start, end, flags));
		}

		public virtual void RemoveSpan(Java.Lang.Object what) => Spans.RemoveAll(s => s.what == what);
	}

	/// <summary>
	/// This stub lets a SpannedString's spans change through the inherited SetSpan and RemoveSpan,
	/// while Android's SpannedString is immutable and implements only Spanned.
	/// </summary>
	public class SpannedString : SpannableBase
	{
		public SpannedString(ICharSequence source) : base(source) { }
		public SpannedString(string source) : base(source) { }
	}

	public class SpannableString : SpannableBase
	{
		public SpannableString(ICharSequence source) : base(source) { }
		public SpannableString(string source) : base(source) { }
		public static SpannableString ValueOf(ICharSequence source) => source as SpannableString ?? new SpannableString(source);
	}

	/// <summary>Editable text with spans; edits move the spans as Android does (by their flags) and raise Changed.</summary>
	public class SpannableStringBuilder : SpannableBase, IEditable
	{
		private IInputFilter[] _filters = Array.Empty<IInputFilter>();

		public SpannableStringBuilder() : base(string.Empty) { }
		public SpannableStringBuilder(ICharSequence text) : base(text) { }
		public SpannableStringBuilder(string text) : base(text) { }

		internal sealed class ChangeEventArgs : EventArgs
		{
			public bool Before;
			public string OldText;
			public int Start;
			public int Removed;
			public int Added;
		}

		internal event EventHandler<ChangeEventArgs> Changed;

		public IEditable Append(ICharSequence text) => Replace(Chars.Length, Chars.Length, text);
		public IEditable Append(string text) => Replace(Chars.Length, Chars.Length, new Java.Lang.String(text));
		public IEditable Append(char text) => Append(text.ToString());
		public IEditable Insert(int where, ICharSequence text) => Replace(where, where, text);
		public IEditable Insert(int where, string text) => Replace(where, where, new Java.Lang.String(text));
		public IEditable Delete(int st, int en) => Replace(st, en, new Java.Lang.String(string.Empty));
		public void Clear() => Replace(0, Chars.Length, new Java.Lang.String(string.Empty));
		public IInputFilter[] GetFilters() => _filters.ToArray();
		public void SetFilters(IInputFilter[] filters) => _filters = filters?.ToArray() ?? Array.Empty<IInputFilter>();

		public IEditable Replace(int st, int en, ICharSequence text)
		{
			text ??= new Java.Lang.String(string.Empty);
			foreach (var filter in _filters)
			{
				var filtered = filter.FilterFormatted(text, 0, text.Length(), this, st, en);
				if (filtered != null) text = filtered;
			}
			var insert = text.ToString();
			// Only the internal Changed event fires here. Android's SpannableStringBuilder also
			// calls the TextWatcher and SpanWatcher objects attached to the text as spans, which
			// this stub never does.
			Changed?.Invoke(this, new ChangeEventArgs { Before = true, OldText = Chars.ToString(), Start = st, Removed = en - st, Added = insert.Length });
			Chars.Remove(st, en - st).Insert(st, insert);
			var delta = insert.Length - (en - st);
			for (var i = 0; i < Spans.Count; i++)
			{
				var s = Spans[i];
				s.start = Move(s.start, st, en, delta, StartInclusive(s.flags));
				s.end = Move(s.end, st, en, delta, EndInclusive(s.flags));
				// A span emptied by a deletion stays in this stub with zero length. Android drops
				// spans flagged EXCLUSIVE_EXCLUSIVE once an edit leaves them empty.
				if (s.end < s.start) s.end = s.start;
				Spans[i] = s;
			}
			if (text is ISpanned spanned)
				foreach (var span in spanned.GetSpans(0, text.Length(), null))
					Spans.Add((span, st + spanned.GetSpanStart(span), st + spanned.GetSpanEnd(span), spanned.GetSpanFlags(span)));
			Changed?.Invoke(this, new ChangeEventArgs { Before = false, Start = st, Removed = en - st, Added = insert.Length });
			return this;
		}

		private static bool StartInclusive(SpanTypes flags) => ((int)flags & 0xF0) == 0x10 ? false : true;
		private static bool EndInclusive(SpanTypes flags) => ((int)flags & 0x0F) == 0x02;

		/// <summary>A point at or after the edit moves with it; a point at the edit's start stays unless it is "inclusive" toward new text.</summary>
		private static int Move(int point, int st, int en, int delta, bool followsInsertAtPoint)
		{
			if (point < st) return point;
			if (point > en) return point + delta;
			if (point == st && st == en) return followsInsertAtPoint ? point + delta : point;
			return point >= en ? point + delta : st;
		}
	}

	public interface IInputFilter : IJavaObject
	{
		ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
	}

	/// <summary>Keeps the text within a number of characters.</summary>
	public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
	{
		public InputFilterLengthFilter(int max) { Max = max; }
		public int Max { get; }

		public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
		{
			var keep = Max - (dest.Length() - (dend - dstart));
			if (keep <= 0) return new Java.Lang.String(string.Empty);
			// Android's LengthFilter also steps back one character rather than cut between a high
			// and a low surrogate, but this stub may split a surrogate pair at the limit.
			if (keep >= end - start) return null;
			return source.SubSequenceFormatted(start, start + keep);
		}
	}

	public interface ITextWatcher : IJavaObject
	{
		void AfterTextChanged(IEditable s);
		void BeforeTextChanged(ICharSequence s, int start, int count, int after);
		void OnTextChanged(ICharSequence s, int start, int before, int count);
	}

	public class TextChangedEventArgs : EventArgs
	{
		public TextChangedEventArgs(ICharSequence text, int start, int beforeCount, int afterCount)
		{
			Text = text;
			Start = start;
			BeforeCount = beforeCount;
			AfterCount = afterCount;
		}
		public IEnumerable<char> Text { get; }
		public int Start { get; }
		public int BeforeCount { get; }
		public int AfterCount { get; }
	}

	public class AfterTextChangedEventArgs : EventArgs
	{
		public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
		public IEditable Editable { get; }
	}

	public static class TextUtils
	{
		public enum TruncateAt { Start, Middle, End, Marquee }
		public static bool IsEmpty(ICharSequence str) => str == null || str.Length() == 0;
		public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);
	}

	public static class Selection
	{
		/// <summary>
		/// The selection is kept in a weak side table, so edits never move it and GetSpans never
		/// returns it. Android stores the selection as spans in the text, which shift with every
		/// edit.
		/// </summary>
		private static readonly ConditionalWeakTable<ISpannable, int[]> _selections = new ConditionalWeakTable<ISpannable, int[]>();

		public static void SetSelection(ISpannable text, int start, int stop) => _selections.AddOrUpdate(text, new[] { start, stop });
		public static void SetSelection(ISpannable text, int index) => SetSelection(text, index, index);
		public static void RemoveSelection(ISpannable text) => _selections.Remove(text);
		public static int GetSelectionStart(ICharSequence text) => text is ISpannable s && _selections.TryGetValue(s, out var v) ? v[0] : -1;
		public static int GetSelectionEnd(ICharSequence text) => text is ISpannable s && _selections.TryGetValue(s, out var v) ? v[1] : -1;
	}

	internal sealed class ConditionalWeakTable<TKey, TValue> where TKey : class where TValue : class
	{
		private readonly System.Runtime.CompilerServices.ConditionalWeakTable<TKey, TValue> _table = new System.Runtime.CompilerServices.ConditionalWeakTable<TKey, TValue>();
		public void AddOrUpdate(TKey key, TValue value) => _table.AddOrUpdate(key, value);
		public void Remove(TKey key) => _table.Remove(key);
		public bool TryGetValue(TKey key, out TValue value) => _table.TryGetValue(key, out value);
	}

	public class TextPaint : Paint
	{
		public TextPaint() { }
		public TextPaint(PaintFlags flags) : base(flags) { }
		public TextPaint(Paint paint) : base(paint) { }
		public int LinkColor { get; set; }
		public bool UnderlineText { get; set; }
		public int BgColor { get; set; }
	}

	/// <summary>Lines of text: one per paragraph, wrapped at the width by the paint's measure.</summary>
	public class Layout : Java.Lang.Object
	{
		private readonly List<(int start, int end)> _lines = new List<(int, int)>();

		public enum Alignment { AlignNormal, AlignOpposite, AlignCenter }

		internal Layout(string text, TextPaint paint) : this(text, paint, int.MaxValue, int.MaxValue) { }

		internal Layout(string text, TextPaint paint, int width, int maxLines)
		{
			Text = text ?? string.Empty;
			Paint = paint;
			Width = width;
			var start = 0;
			foreach (var paragraph in Text.Split('\n'))
			{
				var lineStart = start;
				var pos = start;
				var end = start + paragraph.Length;
				while (pos < end)
				{
					// Lines break after a fixed character count, estimated as the width divided by
					// 0.55 of the text size, and may cut through words. Android measures the
					// glyphs and breaks at word boundaries. For example, width 110 with text size
					// 20 gives 10 characters per line.
					var fit = Math.Max(1, width == int.MaxValue ? end - pos : (int)(width / Math.Max(1f, paint.TextSize * 0.55f)));
					var lineEnd = Math.Min(end, pos + fit);
					_lines.Add((pos, lineEnd));
					pos = lineEnd;
				}
				if (paragraph.Length == 0) _lines.Add((lineStart, lineStart));
				start = end + 1;
			}
			if (_lines.Count > maxLines) _lines.RemoveRange(maxLines, _lines.Count - maxLines);
		}

		public string Text { get; }
		public TextPaint Paint { get; }
		public int Width { get; }
		public int LineCount => _lines.Count;
		public int Height => (int)Math.Ceiling(LineCount * Paint.TextSize * 1.2f);
		public int GetLineStart(int line) => _lines[line].start;
		/// <summary>
		/// Line ends here stop before the newline. Android's getLineEnd counts the newline as part
		/// of its line, and only getLineVisibleEnd leaves it out.
		/// </summary>
		public int GetLineEnd(int line) => _lines[line].end;
		public int GetLineTop(int line) => (int)(line * Paint.TextSize * 1.2f);
		public int GetLineBottom(int line) => GetLineTop(line + 1);
		public int GetLineForVertical(int vertical) => Math.Clamp((int)(vertical / (Paint.TextSize * 1.2f)), 0, Math.Max(0, LineCount - 1));
		public float GetLineWidth(int line) => Paint.MeasureText(Text, _lines[line].start, _lines[line].end);
		/// <summary>
		/// The left edge is always 0, so alignment and right-to-left text have no effect here,
		/// unlike Android.
		/// </summary>
		public float GetLineLeft(int line) => 0;
		public float GetLineRight(int line) => GetLineWidth(line);
		public int GetOffsetForHorizontal(int line, float horiz)
		{
			var (start, end) = _lines[line];
			return Math.Clamp(start + (int)Math.Round(horiz / Math.Max(1f, Paint.TextSize * 0.55f)), start, end);
		}

		public void Draw(Canvas canvas)
		{
			for (var i = 0; i < LineCount; i++)
				canvas.DrawText(Text.Substring(_lines[i].start, _lines[i].end - _lines[i].start), 0, GetLineTop(i) + Paint.TextSize, Paint);
		}
	}

	public class StaticLayout : Layout
	{
		public StaticLayout(ICharSequence source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
			: base(source?.ToString(), paint, width, int.MaxValue) { }
		public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
			: base(source, paint, width, int.MaxValue) { }
		private StaticLayout(string source, TextPaint paint, int width, int maxLines) : base(source, paint, width, maxLines) { }

		public sealed class Builder : Java.Lang.Object
		{
			private string _text;
			private TextPaint _paint;
			private int _width;
			private int _maxLines = int.MaxValue;
			private int[] _leftIndents;
			private int[] _rightIndents;

			public static Builder Obtain(ICharSequence source, int start, int end, TextPaint paint, int width)
				=> new Builder { _text = source.ToString().Substring(start, end - start), _paint = paint, _width = width };
			public static Builder Obtain(string source, int start, int end, TextPaint paint, int width)
				=> new Builder { _text = source.Substring(start, end - start), _paint = paint, _width = width };

			public Builder SetIndents(int[] leftIndents, int[] rightIndents) { _leftIndents = leftIndents; _rightIndents = rightIndents; return this; }
			/// <summary>
			/// Ellipsizing and alignment are ignored. With SetMaxLines, any extra lines are simply
			/// dropped, with no ellipsis as Android would draw.
			/// </summary>
			public Builder SetEllipsize(TextUtils.TruncateAt ellipsize) => this;
			public Builder SetMaxLines(int maxLines) { _maxLines = maxLines; return this; }
			public Builder SetAlignment(Alignment alignment) => this;

			public StaticLayout Build()
			{
				// Only the first left and right indents count, and they narrow every line. Android
				// applies each indent entry to its own line.
				var indent = (_leftIndents?.FirstOrDefault() ?? 0) + (_rightIndents?.FirstOrDefault() ?? 0);
				return new StaticLayout(_text, _paint, Math.Max(1, _width - indent), _maxLines);
			}
		}
	}

	/// <summary>Html: kept for its nested interfaces in the Android.Text.Html namespace.</summary>
	internal static class HtmlConverter
	{
		private static readonly Regex _token = new Regex(@"<(/?)([A-Za-z][A-Za-z0-9]*)([^>]*?)(/?)>|([^<]+)", RegexOptions.Compiled);
		private static readonly Regex _attribute = new Regex(@"([A-Za-z_:][-A-Za-z0-9_:.]*)\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+))", RegexOptions.Compiled);

		/// <summary>Reads HTML as SAX events through a reader; the default handler makes spans, unknown tags go to the tag handler.</summary>
		public static ISpanned Convert(string html, Html.IImageGetter imageGetter, Html.ITagHandler tagHandler)
		{
			// The image getter is never called, and img tags add nothing to the text. Android's
			// fromHtml inserts an object replacement character carrying an ImageSpan for each img.
			var output = new SpannableStringBuilder();
			var reader = new HtmlReader();
			reader.ContentHandler = new SpanBuilder(output, tagHandler, reader);
			reader.Parse(html ?? string.Empty);
			while (output.Length() > 0 && output.CharAt(output.Length() - 1) == '\n') output.Delete(output.Length() - 1, output.Length());
			return output;
		}

		private sealed class HtmlReader : Java.Lang.Object, IXMLReader
		{
			public IContentHandler ContentHandler { get; set; }

			public void Parse(string html)
			{
				ContentHandler.StartDocument();
				foreach (Match m in _token.Matches(html))
				{
					if (m.Groups[5].Success)
					{
						var text = WebUtility.HtmlDecode(m.Groups[5].Value).ToCharArray();
						ContentHandler.Characters(text, 0, text.Length);
						continue;
					}
					var name = m.Groups[2].Value.ToLowerInvariant();
					if (m.Groups[1].Value == "/")
					{
						ContentHandler.EndElement(string.Empty, name, name);
						continue;
					}
					var attributes = new HtmlAttributes(_attribute.Matches(m.Groups[3].Value).Cast<Match>()
						.Select(a => (a.Groups[1].Value, WebUtility.HtmlDecode(a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value))).ToList());
					ContentHandler.StartElement(string.Empty, name, name, attributes);
					if (m.Groups[4].Value == "/" || name == "br" || name == "img") ContentHandler.EndElement(string.Empty, name, name);
				}
				ContentHandler.EndDocument();
			}
		}

		private sealed class HtmlAttributes : Java.Lang.Object, IAttributes
		{
			private readonly List<(string name, string value)> _items;
			public HtmlAttributes(List<(string, string)> items) { _items = items; }
			public int Length => _items.Count;
			public string GetLocalName(int index) => _items[index].name;
			public string GetQName(int index) => _items[index].name;
			public string GetValue(int index) => _items[index].value;
			public string GetValue(string qName) => _items.FirstOrDefault(i => string.Equals(i.name, qName, StringComparison.OrdinalIgnoreCase)).value;
			public string GetValue(string uri, string localName) => GetValue(localName);
			public int GetIndex(string qName) => _items.FindIndex(i => i.name == qName);
			public string GetType(int index) => "CDATA";
			public string GetURI(int index) => string.Empty;
		}

		/// <summary>The built-in handling: b/strong, i/em, u, a, br, p, div and headings; other tags go to the tag handler.</summary>
		private sealed class SpanBuilder : Java.Lang.Object, IContentHandler
		{
			private readonly SpannableStringBuilder _output;
			private readonly Html.ITagHandler _tagHandler;
			private readonly IXMLReader _reader;
			private readonly Stack<(string tag, int start, Java.Lang.Object span)> _open = new Stack<(string, int, Java.Lang.Object)>();

			public SpanBuilder(SpannableStringBuilder output, Html.ITagHandler tagHandler, IXMLReader reader)
			{
				_output = output;
				_tagHandler = tagHandler;
				_reader = reader;
			}

			public void StartElement(string uri, string localName, string qName, IAttributes atts)
			{
				switch (localName)
				{
					case "br": _output.Append("\n"); return;
					case "p": case "div": case "h1": case "h2": case "h3": case "h4": case "h5": case "h6": case "li": case "ul": case "ol":
						if (_output.Length() > 0 && _output.CharAt(_output.Length() - 1) != '\n') _output.Append("\n");
						// Headings only get bold in this stub. Android also enlarges them with a
						// RelativeSizeSpan.
						_open.Push((localName, _output.Length(), localName.StartsWith("h", StringComparison.Ordinal) ? new StyleSpan(TypefaceStyle.Bold) : null));
						return;
					case "b": case "strong": _open.Push((localName, _output.Length(), new StyleSpan(TypefaceStyle.Bold))); return;
					case "i": case "em": case "cite": case "dfn": _open.Push((localName, _output.Length(), new StyleSpan(TypefaceStyle.Italic))); return;
					case "u": _open.Push((localName, _output.Length(), new UnderlineSpan())); return;
					case "a": _open.Push((localName, _output.Length(), new URLSpan(atts.GetValue("href")))); return;
					// These tags add no span here. Android's fromHtml styles font with colour, big
					// and small with relative size, and sup and sub with superscript and subscript
					// spans.
					case "span": case "font": case "html": case "body": case "small": case "big": case "sup": case "sub": case "img":
						_open.Push((localName, _output.Length(), null));
						return;
					default:
						_tagHandler?.HandleTag(true, localName, _output, _reader);
						return;
				}
			}

			public void EndElement(string uri, string localName, string qName)
			{
				if (localName == "br") return;
				if (_open.Count > 0 && _open.Peek().tag == localName)
				{
					var (tag, start, span) = _open.Pop();
					if (span != null && _output.Length() > start) _output.SetSpan(span, start, _output.Length(), SpanTypes.ExclusiveExclusive);
					if (tag == "p" || tag.StartsWith("h", StringComparison.Ordinal) && tag.Length == 2) _output.Append("\n\n");
					else if (tag == "div" || tag == "li") _output.Append("\n");
					return;
				}
				_tagHandler?.HandleTag(false, localName, _output, _reader);
			}

			public void Characters(char[] ch, int start, int length)
			{
				var text = Regex.Replace(new string(ch, start, length), @"\s+", " ");
				if (text == " " && (_output.Length() == 0 || _output.CharAt(_output.Length() - 1) == '\n')) return;
				_output.Append(text);
			}

			public void StartDocument() { }
			public void EndDocument() { }
			public void StartPrefixMapping(string prefix, string uri) { }
			public void EndPrefixMapping(string prefix) { }
			public void IgnorableWhitespace(char[] ch, int start, int length) { }
			public void ProcessingInstruction(string target, string data) { }
			public void SetDocumentLocator(ILocator locator) { }
			public void SkippedEntity(string name) { }
		}
	}
}

namespace Android.Text.Html
{
	public interface ITagHandler : IJavaObject
	{
		void HandleTag(bool opening, string tag, IEditable output, IXMLReader xmlReader);
	}

	public interface IImageGetter : IJavaObject
	{
		Android.Graphics.Drawables.Drawable GetDrawable(string source);
	}
}

namespace Android.Text.Style
{
	public abstract class CharacterStyle : Java.Lang.Object
	{
		public abstract void UpdateDrawState(TextPaint tp);
	}

	public abstract class MetricAffectingSpan : CharacterStyle
	{
		public abstract void UpdateMeasureState(TextPaint textPaint);
	}

	public class StyleSpan : MetricAffectingSpan
	{
		public StyleSpan(TypefaceStyle style) { Style = style; }
		public TypefaceStyle Style { get; }
		public override void UpdateDrawState(TextPaint tp) => tp.SetTypeface(Typeface.Create(tp.Typeface, Style | (tp.Typeface?.Style ?? TypefaceStyle.Normal)));
		public override void UpdateMeasureState(TextPaint textPaint) => UpdateDrawState(textPaint);
	}

	public class UnderlineSpan : CharacterStyle
	{
		public override void UpdateDrawState(TextPaint tp) => tp.UnderlineText = true;
	}

	/// <summary>A span that reacts to a click on its text.</summary>
	public abstract class ClickableSpan : CharacterStyle
	{
		public abstract void OnClick(View widget);

		public override void UpdateDrawState(TextPaint ds)
		{
			ds.Color = new Color(ds.LinkColor);
			ds.UnderlineText = true;
		}
	}

	/// <summary>A link: a click starts a VIEW intent for its URL.</summary>
	public class URLSpan : ClickableSpan
	{
		public URLSpan(string url) { URL = url; }
		public string URL { get; }

		public override void OnClick(View widget)
		{
			var intent = new Content.Intent(Content.Intent.ActionView, Android.Net.Uri.Parse(URL));
			intent.PutExtra("com.android.browser.application_id", widget.Context.PackageName);
			// An intent that no activity handles throws out of OnClick here. Android's URLSpan
			// catches ActivityNotFoundException and only logs it.
			widget.Context.StartActivity(intent);
		}
	}
}

namespace Android.Text.Method
{
	public interface IMovementMethod : IJavaObject
	{
		bool OnTouchEvent(TextView widget, ISpannable text, MotionEvent e);
	}

	public interface ITransformationMethod : IJavaObject
	{
		ICharSequence GetTransformationFormatted(ICharSequence source, View view);
	}

	/// <summary>Scrolls a text view's content with touch moves.</summary>
	public static class Touch
	{
		/// <summary>
		/// This stub always returns false and never scrolls. Android's Touch.onTouchEvent drags the
		/// view's scroll position.
		/// </summary>
		public static bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent e) => false;
	}

	public class BaseMovementMethod : Java.Lang.Object, IMovementMethod
	{
		public virtual bool OnTouchEvent(TextView widget, ISpannable text, MotionEvent e) => false;
	}

	/// <summary>
	/// Touch moves never scroll the text here, because the base method always returns false.
	/// Android's ScrollingMovementMethod scrolls through Touch.onTouchEvent.
	/// </summary>
	public class ScrollingMovementMethod : BaseMovementMethod
	{
	}

	/// <summary>A tap on a ClickableSpan clicks it.</summary>
	public class LinkMovementMethod : ScrollingMovementMethod
	{
		private static LinkMovementMethod _instance;
		public static IMovementMethod Instance => _instance ??= new LinkMovementMethod();

		public override bool OnTouchEvent(TextView widget, ISpannable buffer, MotionEvent e)
		{
			if (e.Action != MotionEventActions.Up && e.Action != MotionEventActions.Down) return Touch.OnTouchEvent(widget, buffer, e);
			var offset = widget.Layout.GetOffsetForHorizontal(widget.Layout.GetLineForVertical((int)e.GetY() - widget.TotalPaddingTop + widget.ScrollY), e.GetX() - widget.TotalPaddingLeft + widget.ScrollX);
			var link = buffer.GetSpans(offset, offset, Class.FromType(typeof(Style.ClickableSpan))).FirstOrDefault() as Style.ClickableSpan;
			if (link == null)
			{
				Selection.RemoveSelection(buffer);
				return false;
			}
			if (e.Action == MotionEventActions.Up) link.OnClick(widget);
			else Selection.SetSelection(buffer, buffer.GetSpanStart(link), buffer.GetSpanEnd(link));
			return true;
		}
	}

	public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		private static PasswordTransformationMethod _instance;
		public static PasswordTransformationMethod Instance => _instance ??= new PasswordTransformationMethod();
		/// <summary>
		/// The result is a fixed string of bullets taken when the method is called. Android returns
		/// a live view over the source that briefly shows the last typed character.
		/// </summary>
		public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => new Java.Lang.String(new string('•', source.Length()));
	}

	public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
	{
		private static HideReturnsTransformationMethod _instance;
		public static HideReturnsTransformationMethod Instance => _instance ??= new HideReturnsTransformationMethod();
		/// <summary>
		/// Android's HideReturnsTransformationMethod replaces carriage returns with a zero-width
		/// no-break space. This stub instead turns line feeds into spaces.
		/// </summary>
		public ICharSequence GetTransformationFormatted(ICharSequence source, View view) => new Java.Lang.String(source.ToString().Replace('\n', ' '));
	}
}

namespace Android.Text.Util
{
	[Flags]
	public enum MatchOptions { WebUrls = 1, EmailAddresses = 2, PhoneNumbers = 4, All = 15 }

	/// <summary>Turns URLs (and e-mail addresses) in a text view's text into URLSpans.</summary>
	public static class Linkify
	{
		private static readonly Regex _web = new Regex(@"\b(?:https?://|www\.)[^\s<>""]+", RegexOptions.IgnoreCase);
		private static readonly Regex _email = new Regex(@"\b[\w.+-]+@[\w-]+\.[\w.-]+\b");

		public static bool AddLinks(TextView text, MatchOptions mask)
		{
			var spannable = new SpannableString(text.TextFormatted);
			var added = AddLinks(spannable, mask);
			if (added) text.SetText(spannable, TextView.BufferType.Spannable);
			return added;
		}

		public static bool AddLinks(ISpannable text, MatchOptions mask)
		{
			// This stub keeps existing URLSpans, ignores PhoneNumbers and can give a web link and
			// an e-mail link for the same text. Android's Linkify removes old URLSpans first and
			// drops overlapping matches.
			var s = text.ToString();
			var added = false;
			if ((mask & MatchOptions.WebUrls) != 0)
				foreach (Match m in _web.Matches(s))
				{
					var url = m.Value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + m.Value : m.Value;
					text.SetSpan(new Style.URLSpan(url), m.Index, m.Index + m.Length, SpanTypes.ExclusiveExclusive);
					added = true;
				}
			if ((mask & MatchOptions.EmailAddresses) != 0)
				foreach (Match m in _email.Matches(s))
				{
					text.SetSpan(new Style.URLSpan("mailto:" + m.Value), m.Index, m.Index + m.Length, SpanTypes.ExclusiveExclusive);
					added = true;
				}
			return added;
		}
	}
}

namespace Org.Xml.Sax
{
	public interface IAttributes : IJavaObject
	{
		int Length { get; }
		string GetLocalName(int index);
		string GetQName(int index);
		string GetValue(int index);
		string GetValue(string qName);
		string GetValue(string uri, string localName);
		int GetIndex(string qName);
		string GetType(int index);
		string GetURI(int index);
	}

	public interface ILocator : IJavaObject
	{
	}

	public interface IContentHandler : IJavaObject
	{
		void Characters(char[] ch, int start, int length);
		void EndDocument();
		void EndElement(string uri, string localName, string qName);
		void EndPrefixMapping(string prefix);
		void IgnorableWhitespace(char[] ch, int start, int length);
		void ProcessingInstruction(string target, string data);
		void SetDocumentLocator(ILocator locator);
		void SkippedEntity(string name);
		void StartDocument();
		void StartElement(string uri, string localName, string qName, IAttributes atts);
		void StartPrefixMapping(string prefix, string uri);
	}

	public interface IXMLReader : IJavaObject
	{
		IContentHandler ContentHandler { get; set; }
	}
}
