using System;
using Android.Content;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs
{
	/// <summary>
	/// A dialog cancel listener (back key or a touch outside) that runs an action.
	/// </summary>
	public sealed class DialogOnCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
	{
		private readonly Action _onCancel;

		public DialogOnCancelListener(Action onCancel)
		{
			_onCancel = onCancel;
		}

		public void OnCancel(IDialogInterface dialog) => _onCancel?.Invoke();
	}
}
