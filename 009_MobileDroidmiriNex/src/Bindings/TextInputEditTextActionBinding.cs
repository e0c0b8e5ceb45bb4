/*
 * Reacts to the soft keyboard's action key on a TextInputEditText: SubscribeToEvents weakly routes
 * EditorAction to OnEditorAction, while the source side only supplies the command held in
 * _command.
 */
using System;

using Android.Views;
using Android.Widget;

using Core.Binding;
using Core.Binding.Bindings;
using Core.Binding.Core;
using Core.Binding.WeakSubscription;

using Google.Android.Material.TextField;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// The binding on pressing action key on soft keyboard
/// </summary>
public sealed partial class TextInputEditTextActionBinding : AndroidTargetBinding<TextInputEditText, IMobileCommand>
{
	private IMobileCommand? _command;
	private IDisposable? _editorActionSubscription;

	public TextInputEditTextActionBinding(TextInputEditText target) : base(target)
	{
	}

	public override BindingMode DefaultMode => BindingMode.TargetToSource;

	/// <summary>
	/// The subscription is kept so that Dispose can release it. With no Target, nothing is
	/// subscribed and the field stays null.
	/// </summary>
	public override void SubscribeToEvents()
		=> _editorActionSubscription = Target?.WeakSubscribe<TextInputEditText, TextView.EditorActionEventArgs>(
			nameof(Target.EditorAction),
			OnEditorAction);

	/// <summary>
	/// A null command is stored as it is.
	/// </summary>
	protected override void SetValueImpl(TextInputEditText target, IMobileCommand? command)
		=> _command = command;

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			_editorActionSubscription?.Dispose();
			_editorActionSubscription = null;
		}

		base.Dispose(isDisposing);
	}
}
