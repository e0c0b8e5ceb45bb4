/*
 * Supplies the blotter's filter toolbar button, whose Kind follows the blotter filter repository.
 * Kind is a calculated field, recomputed from the repository's current filter whenever the filter
 * is initialized or updated. Navigation to the filter screen comes from NavigationToolbarItemBase,
 * given an empty parameters object.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Blotter.Filter;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Filter;

/// <summary>
/// The blotter's filter button: opens BlotterFilterViewModel; its Kind is FilterActive while the
/// filter hides any account or event type.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IBlotterFilterToolbarItemViewModel))]
public class BlotterFilterToolbarItemViewModel : NavigationToolbarItemBase<BlotterFilterViewModel>, IBlotterFilterToolbarItemViewModel
{
    private readonly IBlotterFilterRepository _blotterFilterRepository;
    private readonly ICalculatedField<TabToolbarItemKind> _kindField;

    public BlotterFilterToolbarItemViewModel(IBlotterFilterRepository blotterFilterRepository,
        INavigationService navigationService, INavigationCommandFactory navigationCommandFactory)
        : base(TabToolbarItemKind.Filter, navigationService, navigationCommandFactory, new BlotterFilterViewModelParameters())
    {
        _blotterFilterRepository = blotterFilterRepository;
        // Refreshing on both events keeps Kind current after the first load as well as after every
        // later edit.
        _kindField = this.CreateCalculatedField(nameof(Kind), CalculateKind);
        _blotterFilterRepository.FilterInitialized += _kindField.Refresh;
        _blotterFilterRepository.FilterUpdated += _kindField.Refresh;
    }

    public override TabToolbarItemKind Kind => _kindField.Value;

    public override string Title => MobileStrings.TradingAccounts;

    private TabToolbarItemKind CalculateKind()
    {
        IBlotterFilter filter = _blotterFilterRepository.Filter;
        // A null filter counts as inactive. For example, one excluded item type or one disabled
        // account is enough to give FilterActive.
        bool isActive = filter != null && (filter.ExcludedTypes.Any() || filter.DisabledCIdTraderAccounts.Any());
        return isActive ? TabToolbarItemKind.FilterActive : TabToolbarItemKind.Filter;
    }

    public override void Dispose()
    {
        // Removing _kindField.Refresh works because delegates made from the same method on the
        // same object compare equal.
        _blotterFilterRepository.FilterInitialized -= _kindField.Refresh;
        _blotterFilterRepository.FilterUpdated -= _kindField.Refresh;
        base.Dispose();
    }
}
