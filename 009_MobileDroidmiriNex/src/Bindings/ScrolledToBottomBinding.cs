/*
 * Runs a bound command each time the DecoratedRecyclerView reports it has scrolled to the bottom,
 * as long as a command is set and its CanExecute returns true.
 */
using Core.Binding;
using Core.Binding.Bindings;
using Core.Binding.Core;
using Core.Tools.Extensions;

using Mobile.Droid.miriNex.Views.Controls.RecyclerView;

namespace Mobile.Droid.miriNex.Bindings;

public class ScrolledToBottomBinding : AndroidTargetBinding<DecoratedRecyclerView, IMobileCommand>
{
	private readonly DecoratedRecyclerView _view;
	private IMobileCommand? _command;

	public ScrolledToBottomBinding(DecoratedRecyclerView view) : base(view)
	{
		_view = view.NotNull();
		_view.ScrolledToBottom += OnScrolledToBottom;
	}

	private void OnScrolledToBottom()
	{
		if (_command != null && _command.CanExecute())
		{
			_command.Execute();
		}
	}

	protected override void SetValueImpl(DecoratedRecyclerView target, IMobileCommand value)
		=> _command = value;

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			// The constructor subscribes with a direct += handler, so removing it here is what
			// releases the binding from the view.
			_view.ScrolledToBottom -= OnScrolledToBottom;
		}

		base.Dispose(isDisposing);
	}
}
