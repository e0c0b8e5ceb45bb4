using Android.Views.InputMethods;
using Android.Widget;

namespace Mobile.Droid.miriNex.Bindings;

public sealed partial class TextInputLayoutActionBinding
{
	/// <summary>
	/// The keyboard's action key (done, go, send, search, next) or the enter key runs the bound
	/// command when it can execute; the press is then handled, so the keyboard does not act on it
	/// again.
	/// </summary>
	private void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
	{
		var isActionKey = e.ActionId is ImeAction.Done or ImeAction.Go or ImeAction.Send or ImeAction.Search or ImeAction.Next
			|| e.Event?.KeyCode == Android.Views.Keycode.Enter;
		if (!isActionKey || _command == null || !_command.CanExecute())
		{
			e.Handled = false;
			return;
		}

		_command.Execute();
		e.Handled = true;
	}
}
