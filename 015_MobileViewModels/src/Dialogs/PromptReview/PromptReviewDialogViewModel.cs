/*
 * Review prompt dialog whose title, content and button labels come from localized strings. The
 * base class drives the buttons, navigation and the completion source passed in, which
 * PromptReviewDialogService awaits.
 */
using System.Threading.Tasks;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Dialogs.PromptReview;

/// <summary>
/// Names the trade's profit in USD and asks for a rating: Rate answers Accept, Later Cancel.
/// </summary>
public sealed class PromptReviewDialogViewModel : ConfirmationDialogFragmentViewModelBase, IPromptReviewDialogViewModel
{
    public PromptReviewDialogViewModel(TaskCompletionSource<DialogButton> taskCompletionSource, decimal profitInUsd,
        INavigationService navigationService, IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory)
        : base(taskCompletionSource, MobileStrings.PromptReview_Title, string.Format(MobileStrings.PromptReview_Content_0, profitInUsd.ToString("N2")),
            MobileStrings.PromptReview_Rate, MobileStrings.Later, navigationService, asyncMobileRelayCommandFactory)
    {
    }

    public override string AnalyticScreenId => AnalyticScreen.PromptReview;
}
