using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Apps.FundsManagementApp.Deposit;

/// <summary>
/// The deposit tab of the funds management app. The funds management tabs provider creates it
/// through Func&lt;DepositTabViewModel&gt;, so it is exported under the class as well.
/// </summary>
[Export(InstanceKind.Transient, typeof(IDepositTabViewModel), typeof(DepositTabViewModel))]
public sealed class DepositTabViewModel : TabViewModel, IDepositTabViewModel
{
    public override string Title => MobileStrings.DepositAsNoun;

    public override string AnalyticScreenId => AnalyticScreen.DepositTabViewModel;
}
