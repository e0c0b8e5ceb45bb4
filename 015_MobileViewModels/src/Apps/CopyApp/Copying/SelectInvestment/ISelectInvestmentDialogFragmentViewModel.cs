/*
 * A simple dialog that lists brokers with their accounts for choosing an investment, and holds the
 * context with the strategy id and the result completion source.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Dialogs.Base;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface ISelectInvestmentDialogFragmentViewModel : ISimpleDialogViewModel
{
    IUIThreadCollection<ISelectInvestmentBrokerViewModel> Brokers { get; }

    ISelectInvestmentContext SelectInvestmentContext { get; }
}
