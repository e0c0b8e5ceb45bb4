/*
 * One selectable account row when choosing an investment, holding the parent account view model, a
 * copy trading text and a click command.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector.Items;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SelectInvestment;

public interface ISelectInvestmentAccountViewModel : INotifyPropertyChanged, IDisposable
{
    IParentAccountSelectorItemViewModel AccountViewModel { get; }

    string CopyTradingAccountText { get; }

    IMobileCommand ClickCommand { get; }
}
