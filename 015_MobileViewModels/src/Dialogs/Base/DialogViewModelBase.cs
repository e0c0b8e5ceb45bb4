using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Dialogs.Base
{
    /// <summary>
    /// Base of the view models shown as dialogs: a screen on the back stack with a title and an
    /// analytics id.
    /// </summary>
    public abstract class DialogViewModelBase : ViewModel, IDialogViewModel, ITitleProvider, IAnalyticIdProvider
    {
        public abstract string Title { get; }

        public abstract string AnalyticScreenId { get; }
    }
}
