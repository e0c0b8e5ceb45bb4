using System;
using System.Collections.Generic;

using Android.Views;

using Core.Binding.Core;

namespace Mobile.Droid.miriNex.Bindings;

/// <summary>
/// Binds an array of commands to an array of views by position: a click on a view runs the command
/// at its index, and a view is shown and enabled only while it has a command. Views beyond the
/// commands are gone.
/// </summary>
public sealed class ViewArrayCommandBinding : AndroidTargetBinding<View[], IMobileCommand[]>
{
	private readonly Dictionary<View, EventHandler> _clickHandlers = new();
	private IMobileCommand[] _commands = Array.Empty<IMobileCommand>();

	public ViewArrayCommandBinding(View[] views) : base(views)
	{
		for (var i = 0; i < views.Length; i++)
		{
			var index = i;
			EventHandler handler = (_, _) => OnClick(index);
			_clickHandlers[views[i]] = handler;
			views[i].Click += handler;
		}
	}

	private void OnClick(int index)
	{
		var command = index < _commands.Length ? _commands[index] : null;
		if (command != null && command.CanExecute())
		{
			command.Execute();
		}
	}

	protected override void SetValueImpl(View[] target, IMobileCommand[]? value)
	{
		_commands = value ?? Array.Empty<IMobileCommand>();

		for (var i = 0; i < target.Length; i++)
		{
			var command = i < _commands.Length ? _commands[i] : null;
			target[i].Visibility = command != null ? ViewStates.Visible : ViewStates.Gone;
			target[i].Enabled = command?.CanExecute() ?? false;
		}
	}

	protected override void Dispose(bool isDisposing)
	{
		if (isDisposing)
		{
			foreach (var (view, handler) in _clickHandlers)
			{
				view.Click -= handler;
			}

			_clickHandlers.Clear();
		}

		base.Dispose(isDisposing);
	}
}
