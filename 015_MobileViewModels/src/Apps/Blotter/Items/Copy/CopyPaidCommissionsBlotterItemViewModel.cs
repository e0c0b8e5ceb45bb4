/*
 * Shows a blotter entry for copy trading commissions the user paid to a strategy provider. The
 * constructor formats every amount once into display strings. Title and Description are different:
 * they are rebuilt from localized templates each time they are read. A single navigation command
 * resets the back stack to the copy app's follower details for this item's follower, then tracks
 * the tap. That command is the one resource this class creates, and Dispose releases it before the
 * base class.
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
using System;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    public class CopyPaidCommissionsBlotterItemViewModel : BlotterItemViewModelBase, ICopyPaidCommissionsBlotterItemViewModel
    {
        private readonly ICopyPaidCommissionsBlotterItem _blotterItem;

        public CopyPaidCommissionsBlotterItemViewModel(
            ICopyPaidCommissionsBlotterItem blotterItem,
            IBlotterTimeValueSourceFactory blotterTimeValueSourceFactory,
            IMoneyFormatter moneyFormatter,
            INavigationService navigationService,
            INavigationCommandFactory navigationCommandFactory,
            IAnalyticService analyticService)
            : base(blotterItem, blotterTimeValueSourceFactory, analyticService)
        {
            _blotterItem = blotterItem;
            // Math.Abs drops the sign, so a stored paid amount of -12.5 is formatted from 12.5,
            // and the title's wording carries the direction instead. The paid amount uses the
            // item's own Currency. The fee and balance lines below use the sub trader account's
            // deposit currency. All of them take the account's digit count, which is null when
            // there is no account.
            var paidAmount = moneyFormatter
                .FormatWithOptionalPrecisionAndPrefixAsSign(Math.Abs(blotterItem.PaidAmount), blotterItem.Currency, blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            Account = blotterItem.SubTraderAccount.GetAccountText();
            PaidAmount = paidAmount;
            ManagementFee = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(Math.Abs(blotterItem.ManagementFee), blotterItem.SubTraderAccount?.DepositCurrency, blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            CurrentBalance = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(Math.Abs(blotterItem.CurrentBalance), blotterItem.SubTraderAccount?.DepositCurrency, blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            PerformanceFee = moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(Math.Abs(blotterItem.PerformanceFee), blotterItem.SubTraderAccount?.DepositCurrency, blotterItem.SubTraderAccount?.DepositCurrencyDigits);
            TransactionIds = blotterItem.TransactionIds;
            // Real is passed as the default environment type for the account lookup.
            EnvironmentType = blotterItem.SubTraderAccount.GetEnvironmentTypeOrDefault(EnvironmentType.Real);
            NavigateToInvestmentCommand = navigationCommandFactory.Create(() =>
            {
                // Here the back stack is set before the analytic event is tracked, the opposite
                // order to the received commissions item.
                navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(blotterItem.FollowerId));
                AnalyticService.Track(new GoToInvestmentTapAnalyticEvent(ItemId, AnalyticItemType));
            });
        }

        /// <summary>
        /// Evaluated on every read from the already formatted PaidAmount and the item's
        /// StrategyProviderName.
        /// </summary>
        public string Title => string.Format(LocalizedStrings.MobileStrings.YouPaid_0_ForFollowing_1_Strategy, PaidAmount, _blotterItem.StrategyProviderName);

        public string PaidAmount { get; }

        public string Account { get; }

        /// <summary>
        /// With no sub trader account, the environment text and the login are both null, and
        /// string.Format renders null arguments as empty text.
        /// </summary>
        public string Description =>
            string.Format(LocalizedStrings.MobileStrings.CopyCommissionsFor_0_StrategyHaveBeenWithdrawnFromYour_1_CopyTrading_Account_2,
                _blotterItem.StrategyProviderName, _blotterItem.SubTraderAccount?.GetEnvironmentType().ToNonLocalizedString(), _blotterItem.SubTraderAccount?.TraderLogin);

        public string CurrentBalance { get; }
        public string ManagementFee { get; }
        public string PerformanceFee { get; }
        public string TransactionIds { get; }
        public EnvironmentType EnvironmentType { get; }

        public string ShowDetailsText => LocalizedStrings.MobileStrings.GoToInvestment;
        public Core.Binding.Core.IMobileCommand NavigateToInvestmentCommand { get; }

        /// <summary>
        /// The navigation command is disposed before the base class releases its own resources.
        /// </summary>
        public override void Dispose()
        {
            NavigateToInvestmentCommand.Dispose();
            base.Dispose();
        }
    }
}
