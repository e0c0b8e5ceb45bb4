using System;
using Core.Binding.Core;
using Mobile.Domain.PopupNotifications;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Warnings;

/// <summary>
/// One line of the start and restart copying screens' warnings or errors; the tooltip, when given, is shown by the
/// tooltip command as a new popup each time.
/// </summary>
public class WarningViewModel : ViewModel, IWarningViewModel
{
    private readonly Func<IPopupNotification>? _tooltipFactory;

    public WarningViewModel(string message, bool isError, Func<IPopupNotification>? tooltipFactory, IMobileRelayCommandFactory mobileRelayCommandFactory)
    {
        Message = message;
        IsError = isError;
        _tooltipFactory = tooltipFactory;
        ShowTooltipCommand = mobileRelayCommandFactory.Create(() => _tooltipFactory?.Invoke().ShowWithLowestPriority(), () => HasTooltip);
    }

    public virtual string Message { get; }

    public bool HasTooltip => _tooltipFactory != null;

    public bool IsError { get; }

    public IMobileCommand ShowTooltipCommand { get; }

    public override void Dispose()
    {
        ShowTooltipCommand.Dispose();
        base.Dispose();
    }
}
