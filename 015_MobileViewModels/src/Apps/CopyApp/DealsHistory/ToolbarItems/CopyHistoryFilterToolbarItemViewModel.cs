/*
 * Filter button for copy history tabs whose kind reflects the stored filter settings. It shows
 * Filter while the storage reports default settings and FilterActive otherwise. A calculated field
 * computes the kind, and the storage's sorting and period change events trigger its refresh.
 * Dispose removes both handlers before calling the base dispose.
 */
namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems
{
    using Base.TabToolbarItems;
    using Mobile.LocalizedStrings;
    using Core.Tools.Threading.SafeFields;
    using Mobile.Domain.Copy.StrategyProviders;
    using Mobile.ViewModels.Apps.CopyApp.DealsHistory.DealDetails;
    using Mobile.ViewModels.Commands.Navigation;
    using Mobile.ViewModels.Services.Navigation;

    public abstract class CopyHistoryFilterToolbarItemViewModel<TFilterViewModel>: NavigationToolbarItemBase<TFilterViewModel>, ICopyHistoryFilterToolbarItemViewModel where TFilterViewModel : ICopyHistoryFilterViewModel
    {
        private readonly ICalculatedField<TabToolbarItemKind> _kindField;
        private readonly ICopyHistoryFilterSettingsStorage _storage;

        protected CopyHistoryFilterToolbarItemViewModel(ICopyHistoryFilterSettingsStorage storage,
                                                        INavigationService navigationService,
                                                        INavigationCommandFactory navigationCommandFactory):base(TabToolbarItemKind.Filter, navigationService, navigationCommandFactory, null)
        {
            _storage = storage;
            // Keyed by nameof(Kind), the property that reads it. After a period change makes
            // IsDefault false, UpdateKind refreshes the field and Kind returns FilterActive.
            _kindField = this.CreateCalculatedField(nameof(Kind),
                                                    () => _storage.IsDefault
                                                              ? TabToolbarItemKind.Filter
                                                              : TabToolbarItemKind.FilterActive);
            _storage.SortingChanged += UpdateKind;
            _storage.PeriodChanged += UpdateKind;
        }

        public override TabToolbarItemKind Kind => _kindField.Value;
        public override string Title => MobileStrings.HistoryFilter;
        private void UpdateKind() => _kindField.Refresh();
  
        public override void Dispose()
        {
            // Without unsubscribing, the storage would keep a reference to this item through its
            // handlers and would still call UpdateKind after disposal.
            _storage.SortingChanged -= UpdateKind;
            _storage.PeriodChanged -= UpdateKind;
            base.Dispose();
        }
    }
}
