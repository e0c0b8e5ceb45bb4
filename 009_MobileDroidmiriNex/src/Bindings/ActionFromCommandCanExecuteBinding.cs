/*
 * Drives a view through a caller-supplied action with the bound command's current can-execute
 * state, and calls it again each time that command raises CanExecuteChanged. Setting a new command
 * first detaches the handler from the previous one, so only the latest command reaches the action.
 * Disposing detaches the handler and drops the action.
 */
using System;
using Android.Views;
using Core.Binding.Bindings.Target;
using Core.Binding.Core;

namespace Mobile.Droid.miriNex.Bindings
{
	public sealed class ActionFromCommandCanExecuteBinding<TTarget> : AndroidTargetBinding<TTarget, IMobileCommand>
		where TTarget : View
	{
		private Action<TTarget, bool> _action;
		private IMobileCommand _command;

		public ActionFromCommandCanExecuteBinding(TTarget target, Action<TTarget, bool> action)
				: base(target)
		{
			_action = action;
		}

		protected override void SetValueImpl(TTarget target, IMobileCommand value)
		{
			TryToUnsubscribeFromCommand();

			_command = value;

			if (_command != null)
			{
				_command.CanExecuteChanged += OnCanExecuteChanged;
			}

			UpdateVisibility(target);
		}

		private void TryToUnsubscribeFromCommand()
		{
			if (_command == null)
			{
				return;
			}

			_command.CanExecuteChanged -= OnCanExecuteChanged;
		}

		private void OnCanExecuteChanged(object sender, EventArgs eventArgs)
		{
			_action?.Invoke(Target, CanExecuteCommand());
		}

		private void UpdateVisibility(TTarget view)
		{
			_action?.Invoke(view, CanExecuteCommand());
		}

		private bool CanExecuteCommand()
		{
			// A null command counts as not executable, so the action receives false.
			return _command != null && _command.CanExecute();
		}

		protected override void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				TryToUnsubscribeFromCommand();
				_action = null;
			}
			base.Dispose(isDisposing);
		}
	}
}
