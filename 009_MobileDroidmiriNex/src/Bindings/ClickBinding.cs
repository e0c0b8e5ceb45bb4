/*
 * Runs the bound command when the view is clicked. The click handler is attached once in the
 * constructor through a weak subscription and reads whichever command was set last, so replacing
 * the command needs no resubscribe. A null or non-executable command ignores the click. Disposing
 * releases the subscription.
 */
using System;
using Core.Binding.WeakSubscription;
using Android.Views;
using Core.Binding.Bindings;
using Core.Binding.Core;

namespace Mobile.Droid.miriNex.Bindings
{
	public sealed class ClickBinding : AndroidTargetBinding<View, IMobileCommand>
	{
		private IDisposable _clickSubscription;
		private IMobileCommand _command;

		public ClickBinding(View view) : base(view)
		{
			_clickSubscription = view.WeakSubscribe(nameof(View.Click), OnClick);
		}

		private void OnClick(object sender, EventArgs args)
		{
			if (_command == null || !_command.CanExecute())
			{
				return;
			}

			_command.Execute();
		}

		protected override void SetValueImpl(View target, IMobileCommand value)
		{
			_command = value;
		}

		protected override void Dispose(bool isDisposing)
		{
			if (isDisposing)
			{
				_clickSubscription?.Dispose();
				_clickSubscription = null;
			}

			base.Dispose(isDisposing);
		}
	}
}
