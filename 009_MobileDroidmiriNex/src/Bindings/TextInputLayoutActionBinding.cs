/*
 * Handles the soft keyboard action key for the EditText inside a TextInputLayout, storing the
 * bound command for OnEditorAction.
 */
using Android.Views;
using Android.Widget;

using Core.Binding;
using Core.Binding.Bindings;
using Core.Binding.Core;
using Core.Tools.Extensions;

using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The binding on pressing action key on soft keyboard
/// </summary>
public sealed partial class TextInputLayoutActionBinding : AndroidTargetBinding<TextInputLayout, IMobileCommand>
{
	private IMobileCommand? _command;

	public TextInputLayoutActionBinding(TextInputLayout target) : base(target)
		=> target.EditText!.NotNull().EditorAction += OnEditorAction;

	public override BindingMode DefaultMode => BindingMode.TargetToSource;

	protected override void SetValueImpl(TextInputLayout target, IMobileCommand? value)
		=> _command = value;

	protected override void Dispose(bool isDisposing)
	{
		// Skipped when Target is no longer available.
		if (isDisposing && Target is { } target)
		{
			target.EditText!.NotNull().EditorAction -= OnEditorAction;
		}

		base.Dispose(isDisposing);
	}
}
