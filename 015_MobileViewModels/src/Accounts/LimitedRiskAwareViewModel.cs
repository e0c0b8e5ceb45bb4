/*
 * Exposes whether the trading account is limited-risk, as a bindable flag. The flag is a
 * calculated field read from the trading account info repository. It is refreshed whenever that
 * info raises Updated, and Dispose detaches the handler.
 */
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Accounts
{
    [Export(InstanceKind.PerDependency, ExportedTypes = [typeof(ILimitedRiskAwareViewModel)])]
    public class LimitedRiskAwareViewModel : ViewModel, ILimitedRiskAwareViewModel
    {
        private readonly ICalculatedField<bool> _isCurrentAccountLimitedRisk;
        private readonly ITradingAccountInfoRepository _tradingAccountInfoRepository;

        public LimitedRiskAwareViewModel(ITradingAccountInfoRepository tradingAccountInfoRepository)
        {
            _tradingAccountInfoRepository = tradingAccountInfoRepository;
            // The field is tied to the IsCurrentAccountLimitedRisk property name, so a refresh
            // notifies bindings under that name.
            _isCurrentAccountLimitedRisk =
                CalculatedFields.CreateCalculatedField(this, nameof(IsCurrentAccountLimitedRisk),
                    () => _tradingAccountInfoRepository.TradingAccountInfo.IsLimitedRisk);

            // The handler is attached to the info object present at construction, and Dispose
            // detaches it from the object present at that time.
            _tradingAccountInfoRepository.TradingAccountInfo.Updated += OnTradingAccountInfoUpdated;
        }

        public bool IsCurrentAccountLimitedRisk => _isCurrentAccountLimitedRisk.Value;

        private void OnTradingAccountInfoUpdated()
        {
            _isCurrentAccountLimitedRisk.Refresh();
        }

        public override void Dispose()
        {
            _tradingAccountInfoRepository.TradingAccountInfo.Updated -= OnTradingAccountInfoUpdated;

            base.Dispose();
        }
    }
}
