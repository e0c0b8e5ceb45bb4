/*
 * Binds a SeekBar's position both ways: source values are written to Progress, and only user-made
 * changes are reported back through FireValueChanged, via a weak ProgressChanged subscription kept
 * until disposal.
 */
using System;

using Android.Widget;

using Core.Binding;
using Core.Binding.Bindings;
using Core.Binding.WeakSubscription;

using ProgressBar = Android.Widget.ProgressBar;

namespace Mobile.Droid.miriNex.Bindings;

public sealed class SeekBarProgressTargetBinding : AndroidTargetBinding<SeekBar, int>
{
	private IDisposable? _subscription;

	public SeekBarProgressTargetBinding(SeekBar seekBar) : base(seekBar)
	{
	}

	protected override void SetValueImpl(SeekBar target, int value)
		=> ((ProgressBar)target).Progress = value;

	public override void SubscribeToEvents()
	{
		base.SubscribeToEvents();

		if (Target is not { } seekBar)
			return;

		_subscription = seekBar.WeakSubscribe<SeekBar, SeekBar.ProgressChangedEventArgs>(
			nameof(SeekBar.ProgressChanged),
			OnProgressChanged);
	}

	private void OnProgressChanged(object? sender, SeekBar.ProgressChangedEventArgs e)
	{
		// Ignoring non-user changes keeps the write in SetValueImpl from echoing back to the
		// source.
		if (Target != null && e.FromUser)
			FireValueChanged(Target.Progress);
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_subscription?.Dispose();
			_subscription = null;
		}

		base.Dispose(isDisposing);
	}
}
