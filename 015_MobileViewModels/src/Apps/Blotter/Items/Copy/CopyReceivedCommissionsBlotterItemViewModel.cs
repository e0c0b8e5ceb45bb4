/*
 * Shows a blotter entry for copy trading commissions the user received from followers of their
 * strategy. Unlike the paid commissions item, it takes no absolute values, so each amount is
 * formatted with its sign intact. Amount strings are computed once in the constructor, while Title
 * and Description are rebuilt from localized templates on each read. The navigation command tracks
 * a tap, then resets the back stack so the copy app opens on this item's strategy provider.
 * Dispose releases that command before the base class.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Extensions;
using Mobile.ViewModels.Apps.Blotter.Analytic.Events;
using Mobile.ViewModels.Apps.Blotter.ValueSources;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    public class CopyReceivedCommissionsBlotterItemViewModel : BlotterItemViewModelBase, ICopyReceivedCommissionsBlotterItemViewModel
    {
        private readonly ICopyReceivedCommissionsBlotterItem _blotterItem;
        private readonly INavigationService _navigationService;

        public CopyReceivedCommissionsBlotterItemViewModel(
            ICopyReceivedCommissionsBlotterItem blotterItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            IMoneyFormatter moneyFormatter,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory, IAnalyticService analyticService)
            : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
        {
            _blotterItem = blotterItem;
            _navigationService = navigationService;
            // The received amount is formatted in the item's Currency. The fee, volume fee and
            // balance lines use the sub trader account's deposit currency. Every line takes the
            // account's digit count, and when SubTraderAccount is null the formatter receives null
            // for both currency and precision.
            var paidAmount = moneyFormatter
                .FormatWithOptionalPrecisionAndPrefixAsSign(_blotterItem.ReceivedAmount, _blotterItem.Currency, _blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            Account = _blotterItem.SubTraderAccount.GetAccountText();
            ReceivedAmount = paidAmount;
            ManagementFee = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(_blotterItem.ManagementFee, _blotterItem.SubTraderAccount?.DepositCurrency, _blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            CurrentBalance = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(_blotterItem.CurrentBalance, _blotterItem.SubTraderAccount?.DepositCurrency, _blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            PerformanceFee = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(_blotterItem.PerformanceFee, _blotterItem.SubTraderAccount?.DepositCurrency, _blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            // Only the received item formats a volume fee; the paid item has no such line.
            VolumeFee = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(_blotterItem.VolumeFee, _blotterItem.SubTraderAccount?.DepositCurrency, _blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            TransactionId = _blotterItem.TransactionId;
            // Real is passed as the default environment type for the account lookup.
            EnvironmentType = blotterItem.SubTraderAccount.GetEnvironmentTypeOrDefault(EnvironmentType.Real);
            NavigateToStrategyCommand = navigationCommandFactory.Create(Navigate);
        }

        /// <summary>
        /// Built from the formatted ReceivedAmount, so the title shows the same sign and precision
        /// as the amount line.
        /// </summary>
        public string Title =>
            string.Format(LocalizedStrings.MobileStrings.YouReceived_0_InCopyCommissions, ReceivedAmount);
        public string ReceivedAmount { get; }

        public string Account { get; }
        /// <summary>
        /// Without a sub trader account, the environment text and the login are null and
        /// string.Format renders them as empty text.
        /// </summary>
        public string Description =>
            string.Format(LocalizedStrings.MobileStrings.CopyCommissionsFromYour_0_StrategyHaveBeenDepositedIntoYour_1_Account_2,
                _blotterItem.StrategyProviderName, _blotterItem.SubTraderAccount?.GetEnvironmentType().ToNonLocalizedString(), _blotterItem.SubTraderAccount?.TraderLogin);

        public string CurrentBalance { get; }
        public string ManagementFee { get; }
        public string PerformanceFee { get; }
        public string VolumeFee { get; }
        public string TransactionId { get; }
        public EnvironmentType EnvironmentType { get; }
        public Core.Binding.Core.IMobileCommand NavigateToStrategyCommand { get; }

        private void Navigate()
        {
            // The tap is tracked first. The back stack is then replaced with one that opens the
            // copy app on the strategy identified by StrategyProviderId.
            AnalyticService.Track(new GoToStrategyTapAnalyticEvent(ItemId, AnalyticItemType));
            _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithStrategy(_blotterItem.StrategyProviderId));
        }

        public override void Dispose()
        {
            // The command is disposed before the base class so nothing created here outlives the
            // item.
            NavigateToStrategyCommand.Dispose();
            base.Dispose();
        }
    }
}
