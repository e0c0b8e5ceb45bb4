using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.ViewModels.Dialogs.ShareAccountDialog;

/// <summary>
/// Shares access to a trading account in two steps: first the e-mail or ID of the person to share
/// with (ShareCommand), then, with IsNextStep true, a confirmation that SwitchToNextStepCommand
/// moves on from.
/// </summary>
public interface IShareAccountDialogViewModel : IDialogViewModel, ITitleProvider
{
    string Description { get; }

    bool IsNextStep { get; }

    string? EmailOrId { get; set; }

    IMobileCommand CancelCommand { get; }

    IMobileCommand ShareCommand { get; }

    IMobileCommand SwitchToNextStepCommand { get; }
}
