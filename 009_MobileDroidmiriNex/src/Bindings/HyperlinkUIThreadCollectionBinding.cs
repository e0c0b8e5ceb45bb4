/*
 * Renders a collection of hyperlink view models into one TextView as space-separated, clickable
 * titles. SetValueImpl swaps the collection and its CollectionChanged subscription. SetValueImpl
 * and OnCollectionChanged both rebuild the whole text through UpdateText. Each title carries a
 * CommandClickableSpan that runs the item's command when touched. Touches reach the spans only
 * because the constructor installs LinkMovementMethod.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

using Core.Binding.WeakSubscription;

using Mobile.ViewModels.Controls.Hyperlink;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Shows the titles of the links one after another in the text view; touching a title runs its
/// command. The text follows changes of the collection.
/// </summary>
public sealed class HyperlinkUIThreadCollectionBinding : AndroidTargetBinding<TextView, UIThreadCollection<IHyperlinkViewModel>?>
{
	private IDisposable? _collectionSubscription;
	private UIThreadCollection<IHyperlinkViewModel>? _hyperlinks;

	public HyperlinkUIThreadCollectionBinding(TextView target) : base(target)
	{
		target.MovementMethod = LinkMovementMethod.Instance;
	}

	protected override void SetValueImpl(TextView target, UIThreadCollection<IHyperlinkViewModel>? value)
	{
		_collectionSubscription?.Dispose();
		_hyperlinks = value;
		_collectionSubscription = value?.WeakSubscribe(OnCollectionChanged);
		UpdateText(target);
	}

	private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		if (Target is { } target)
		{
			UpdateText(target);
		}
	}

	private void UpdateText(TextView target)
	{
		var builder = new SpannableStringBuilder();
		// The collection is copied with ToList before the loop. With no collection the loop is
		// empty and the view gets empty text.
		foreach (var hyperlink in _hyperlinks?.ToList() ?? [])
		{
			if (builder.Length() > 0)
			{
				// The separator is added only between titles, never before the first one.
				builder.Append(" ");
			}

			var start = builder.Length();
			builder.Append(hyperlink.Title ?? string.Empty);
			// ExclusiveExclusive keeps the span from growing over text inserted at its edges. For
			// example, titles "Buy" and "Sell" give "Buy Sell" with spans 0–3 and 4–8, so the
			// space between them is not clickable.
			builder.SetSpan(new CommandClickableSpan(hyperlink), start, builder.Length(), SpanTypes.ExclusiveExclusive);
		}

		target.TextFormatted = builder;
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_collectionSubscription?.Dispose();
			_collectionSubscription = null;
		}

		base.Dispose(isDisposing);
	}

	private sealed class CommandClickableSpan : ClickableSpan
	{
		private readonly IHyperlinkViewModel _hyperlink;

		public CommandClickableSpan(IHyperlinkViewModel hyperlink) => _hyperlink = hyperlink;

		public override void OnClick(View widget)
		{
			// A link whose Command is null does nothing when touched.
			if (_hyperlink.Command?.CanExecute() == true)
			{
				_hyperlink.Command.Execute();
			}
		}
	}
}
