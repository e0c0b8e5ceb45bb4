/*
 * Source values flow in through SetValueImpl, which opens or closes the start drawer, while
 * SubscribeToEvents listens for the drawer's opened and closed events and reports true or false
 * back through FireValueChanged; Dispose releases both event subscriptions.
 */
using System;

using Android.Views;

using AndroidX.DrawerLayout.Widget;

using Core.Binding.Bindings;
using Core.Binding.WeakSubscription;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Whether the start drawer is open, both ways: true opens it, false closes it, null leaves it as
/// it is; opening or closing it by hand goes back to the source.
/// </summary>
public sealed class DrawerLayoutVisibilityBinding : AndroidTargetBinding<DrawerLayout, bool?>
{
	private IDisposable? _closedSubscription;
	private IDisposable? _openedSubscription;

	public DrawerLayoutVisibilityBinding(DrawerLayout target) : base(target)
	{
	}

	public override BindingMode DefaultMode => BindingMode.TwoWay;

	protected override void SetValueImpl(DrawerLayout target, bool? value)
	{
		// Returning when the drawer already matches keeps a value the drawer itself just reported
		// from issuing a second open or close call.
		if (value is not { } open || target.IsDrawerOpen((int)GravityFlags.Start) == open)
		{
			return;
		}

		if (open)
		{
			target.OpenDrawer((int)GravityFlags.Start);
		}
		else
		{
			target.CloseDrawer((int)GravityFlags.Start);
		}
	}

	public override void SubscribeToEvents()
	{
		// With a null Target both subscriptions stay null, so no hand changes are reported.
		_openedSubscription = Target?.WeakSubscribe<DrawerLayout, DrawerLayout.DrawerOpenedEventArgs>(nameof(DrawerLayout.DrawerOpened), OnDrawerOpened);
		_closedSubscription = Target?.WeakSubscribe<DrawerLayout, DrawerLayout.DrawerClosedEventArgs>(nameof(DrawerLayout.DrawerClosed), OnDrawerClosed);
	}

	private void OnDrawerOpened(object? sender, DrawerLayout.DrawerOpenedEventArgs e) => FireValueChanged(true);

	private void OnDrawerClosed(object? sender, DrawerLayout.DrawerClosedEventArgs e) => FireValueChanged(false);

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			// Released only when disposing, before the base class disposes.
			_openedSubscription?.Dispose();
			_openedSubscription = null;
			_closedSubscription?.Dispose();
			_closedSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
