/*
 * Executes a bound command on view clicks through a 300 ms wrapper from
 * SkipQuickClickCommandFactory, disposing the previous wrapper whenever a new value arrives and on
 * disposal. No CanExecuteChanged handler is attached, so Enabled is set only once per bound value.
 */
using System;

using Android.Views;

using Core.Binding;
using Core.Binding.Core;
using Core.Tools.Extensions;

using Mobile.Infrastructure;

namespace Mobile.Droid.miriNex.Bindings;

public class SkipQuickClickCommandBinding : AndroidTargetBinding<View, IMobileCommand>
{
	private readonly View _view;
	private IMobileCommand? _mobileCommand;

	public SkipQuickClickCommandBinding(View view) : base(view)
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
		if (value is null)
		{
			// binded MobileCommand doesn't exist
			return;
		}

		_mobileCommand = CommonInfrastructureServices.SkipQuickClickCommandFactory.Create(value, 300.Milliseconds());
		UpdateViewEnabled();
	}

	private void UpdateViewEnabled()
	{
		if (_mobileCommand != null)
		{
			_view.Enabled = _mobileCommand.CanExecute();
		}
	}

	/// <summary>
	/// Only disposes, because this class attaches no handler to the wrapper. The cast requires the
	/// wrapper to implement IDisposable.
	/// </summary>
	private void TryUnsubscribeAndDisposeMobileCommand()
	{
		if (_mobileCommand == null)
		{
			return;
		}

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
