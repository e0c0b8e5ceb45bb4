/*
 * Executes a bound command on view clicks through a wrapper from SkipQuickClickCommandFactory,
 * built with a 300 ms interval, and mirrors the wrapper's CanExecute onto the view's Enabled,
 * updating it on CanExecuteChanged. The binding owns each wrapper: it unsubscribes and disposes
 * the wrapper when a new value arrives or on disposal.
 */
using System;

using Android.Views;

using Core.Binding;
using Core.Binding.Core;
using Core.Tools.Extensions;

using Mobile.Infrastructure;

namespace Mobile.Droid.miriNex.Bindings;

public class SkipQuickClickCommandAndEnabilityBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private readonly View _view;
	private IMobileCommand? _mobileCommand;

	public SkipQuickClickCommandAndEnabilityBinding(View view) : base(view)
	{
		_view = view;
		_view.Click += OnClick;
	}

	private void OnClick(object? sender, EventArgs e)
	{
		if (_mobileCommand != null && _mobileCommand.CanExecute())
		{
			_mobileCommand.Execute();
		}
	}

	protected override void SetValueImpl(View target, IMobileCommand? value)
	{
		TryUnsubscribeAndDisposeMobileCommand();
		// A null value leaves no wrapper, so clicks do nothing and Enabled keeps its last state.
		if (value is null)
		{
			// binded MobileCommand doesn't exist
			return;
		}

		_mobileCommand = CommonInfrastructureServices.SkipQuickClickCommandFactory.Create(value, 300.Milliseconds());
		_mobileCommand.CanExecuteChanged += OnCanExecuteChanged;
		UpdateViewEnabled();
	}

	private void OnCanExecuteChanged(object? sender, EventArgs e)
	{
		UpdateViewEnabled();
	}

	private void UpdateViewEnabled()
	{
		if (_mobileCommand != null)
		{
			_view.Enabled = _mobileCommand.CanExecute();
		}
	}

	private void TryUnsubscribeAndDisposeMobileCommand()
	{
		if (_mobileCommand == null)
		{
			return;
		}

		// Unsubscribing before disposing means a disposed wrapper no longer reaches
		// UpdateViewEnabled. The cast below requires the factory's result to implement
		// IDisposable.
		_mobileCommand.CanExecuteChanged -= OnCanExecuteChanged;
		((IDisposable)_mobileCommand).Dispose();
		_mobileCommand = null;
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_view.Click -= OnClick;
			TryUnsubscribeAndDisposeMobileCommand();
		}

		base.Dispose(isDisposing);
	}
}
