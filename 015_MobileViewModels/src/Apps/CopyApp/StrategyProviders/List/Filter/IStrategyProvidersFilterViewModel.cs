/*
 * Contract of the filter page: each criterion is a fixed list of options with one of them
 * selected, alongside three decimal fee limits and a command that stores the choice.
 */
using System.Collections.Generic;
using Core.Binding.Core;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;

public interface IStrategyProvidersFilterViewModel : IPageViewModel, ITitleProvider
{
    IReadOnlyList<IListOptionViewModelWithValue<StrategyProviderAccountType>> AccountTypes { get; }
    /// <summary>
    /// The selected entry is one of the instances in AccountTypes; the implementation ignores null
    /// and compares by reference, and the other five selections work the same way.
    /// </summary>
    IListOptionViewModelWithValue<StrategyProviderAccountType> SelectedAccountType { get; set; }

    IReadOnlyList<IListOptionViewModelWithValue<StrategyAge>> Ages { get; }
    IListOptionViewModelWithValue<StrategyAge> SelectedAge { get; set; }

    IReadOnlyList<IListOptionViewModelWithValue<StrategyRoi>> Rois { get; }
    IListOptionViewModelWithValue<StrategyRoi> SelectedRoi { get; set; }

    IReadOnlyList<IListOptionViewModelWithValue<StrategyRoiPeriod>> RoiPeriods { get; }
    IListOptionViewModelWithValue<StrategyRoiPeriod> SelectedRoiPeriod { get; set; }

    IReadOnlyList<IListOptionViewModelWithValue<StrategyFollowersAmount>> FollowersAmounts { get; }
    IListOptionViewModelWithValue<StrategyFollowersAmount> SelectedFollowersAmount { get; set; }

    IReadOnlyList<IListOptionViewModelWithValue<StrategyFundsInManagement>> FundsInManagementOptions { get; }
    IListOptionViewModelWithValue<StrategyFundsInManagement> SelectedFundsInManagement { get; set; }

    /// <summary>
    /// The implementation clamps negative input to zero.
    /// </summary>
    decimal CommissionRate { get; set; }
    decimal ManagementFee { get; set; }
    decimal PerformanceFee { get; set; }

    /// <summary>
    /// Nothing is stored until this command runs.
    /// </summary>
    IMobileCommand ApplyCommand { get; }
}
