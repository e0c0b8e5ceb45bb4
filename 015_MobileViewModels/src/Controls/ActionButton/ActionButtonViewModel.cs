using System;
using Core.Binding.Core;
using Core.Tools.Threading.SafeFields;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Controls.ActionButton;

/// <summary>
/// A floating action button: a command, the kind of button (which picks its icon), a caption read
/// on demand and an optional visibility rule. Without a rule the button is always visible. The
/// button owns the command and disposes it.
/// </summary>
public class ActionButtonViewModel : ViewModel, IActionButtonViewModel
{
    private readonly Func<string> _getCaption;
    private readonly ICalculatedField<bool> _isVisibleField;

    public ActionButtonViewModel(IMobileCommand command, ActionButtonType buttonType, Func<string> getCaption, Func<bool> isVisible = null)
    {
        Command = command;
        ButtonType = buttonType;
        _getCaption = getCaption;
        _isVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsVisible), isVisible ?? (() => true));
    }

    public bool IsVisible => _isVisibleField.Value;

    public IMobileCommand Command { get; }

    public ActionButtonType ButtonType { get; }

    public string GetCaption() => _getCaption();

    /// <summary>
    /// Recomputes IsVisible from the rule and notifies when it changed.
    /// </summary>
    public void RefreshIsVisible() => _isVisibleField.Refresh();

    public override void Dispose()
    {
        _isVisibleField.Dispose();
        Command.Dispose();
        base.Dispose();
    }
}
