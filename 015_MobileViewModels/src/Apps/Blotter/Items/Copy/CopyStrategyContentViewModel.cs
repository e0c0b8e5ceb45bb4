/*
 * Turns the copy strategy details of a blotter event into display values: environment, account
 * text, minimum investment, fee figures, AllTimeTwroiRate and Rois. Every value is computed once
 * in the constructor and exposed through get-only properties. The object is therefore a fixed
 * snapshot of the event info it was given, and it never changes afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Mobile.Domain.Account;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Copy.Roi;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Instrumentation.Formatting;
using static Mobile.Domain.Extensions.CIdTraderAccountExtensions;

namespace Mobile.ViewModels.Apps.Blotter.Items.Copy
{
    /// <summary>
    /// Registered as transient, so each strategy item gets its own instance from the factory.
    /// </summary>
    [Core.Container.Export(Core.Container.InstanceKind.Transient, typeof(ICopyStrategyContentViewModel))]
    public class CopyStrategyContentViewModel : ViewModel, ICopyStrategyContentViewModel, INotifyPropertyChanged
    {
        public CopyStrategyContentViewModel(ICopyStrategyEventInfo info, IMoneyFormatter moneyFormatter)
        {
            // Real is passed as the default environment type for the account lookup.
            EnvironmentType = info.CIdTraderAccount.GetEnvironmentTypeOrDefault(EnvironmentType.Real);
            Account = info.CIdTraderAccount.GetEnvironmentAndLoginFormatted();
            MinInvestment = GetMinInvestment(info, moneyFormatter);
            ManagementFeeInPercent = info.ManagementFeeInPercent;
            PerformanceFeeInPercent = info.PerformanceFeeInPercent;
            // A null volume fee shows as zero. A value of 1.5 becomes "USD 1.50 " followed by the
            // localized per mil label, with N2 using the current culture's number format.
            VolumeFee = $"USD {info.VolumeFee.GetValueOrDefault():N2} {LocalizedStrings.MobileStrings.PerMil}";
            AllTimeTwroiRate = info.AllTimeTwroiRate;
            Rois = info.Rois;
        }

        public EnvironmentType EnvironmentType { get; }
        public string Account { get; }
        public decimal AllTimeTwroiRate { get; }
        public string MinInvestment { get; }
        public decimal? ManagementFeeInPercent { get; }
        public decimal? PerformanceFeeInPercent { get; }
        public string VolumeFee { get; }
        public IReadOnlyList<Roi> Rois { get; }

        /// <summary>
        /// Prefers the USD figure with two digits whenever MinInvestmentInUsd has a value.
        /// Otherwise it formats MinInvestment, or 0 when that is null, in the event's deposit
        /// currency with the account's digit count. That digit count is null if the account is
        /// null. For example, MinInvestmentInUsd 500 is always shown as USD with two digits,
        /// whatever the deposit currency.
        /// </summary>
        private static string GetMinInvestment(ICopyStrategyEventInfo info, IMoneyFormatter moneyFormatter)
        {
            return info.MinInvestmentInUsd.HasValue
                ? moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(info.MinInvestmentInUsd.Value,
                    "USD", 2)
                : moneyFormatter.FormatWithOptionalPrecisionAndPrefixAsSign(info.MinInvestment ?? 0, info.DepositCurrency,
                    info.CIdTraderAccount?.DepositCurrencyDigits);
        }
    }
}
