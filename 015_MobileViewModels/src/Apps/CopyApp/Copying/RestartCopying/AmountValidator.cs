/*
 * Validates the amount entered for restarting copying, and provides a scoped decimal value source
 * that starts at zero. The validator registers four rules on the Amount property. Each rule
 * returns null when it passes or a localized message when it fails, and three of them let a zero
 * amount pass without further checks. Two rules compare against AvailableFunds and two against the
 * minimum investment, and any limit in a message is formatted to the currency's digit count.
 */
using Core.Container;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying
{
    /// <summary>
    /// One instance per container scope, holding a decimal that starts at zero and is tied to the
    /// main thread kind.
    /// </summary>
    [Export(InstanceKind.Scoped, typeof(IAmountVariableValueSource))]
    public class AmountVariableValueSource: VariableValueSource<decimal>, IAmountVariableValueSource
    {
        public AmountVariableValueSource() 
            : base(
                initialValue: decimal.Zero, 
                threadKind: Core.Tools.Threading.ThreadKind.Main)
        {}
    }

    [Export(InstanceKind.Singleton, typeof(IRestartCopyingAmountValidator))]
    public class RestartCopyingAmountValidator : MobileValidatorBase<IRestartCopyingViewModel>, IRestartCopyingAmountValidator
    {
        private readonly IMoneyFormatter _moneyFormatter;

        public RestartCopyingAmountValidator(IMoneyFormatter moneyFormatter)
        {
            _moneyFormatter = moneyFormatter;
            AddRule("Amount", CheckThatAmountGreaterThanMinRequired);
            AddRule("Amount", CheckThatAmountIsLessThenMaximumValue);
            AddRule("Amount", CheckThatAvailableFundsGreaterThanMinimumRequired);
            AddRule("Amount", CheckThatAmountGreaterThanAvailableFunds);
            // Two of the rules read AvailableFunds, so it is registered as a dependent property
            // and Amount's result depends on it as well as on Amount.
            AddDependentProperty(nameof(IRestartCopyingViewModel.AvailableFunds));
        }

        private string? CheckThatAmountGreaterThanMinRequired(IRestartCopyingViewModel model)
        {
            var amount = model.Amount;
            // A zero amount passes without comparison. Otherwise, with a minimum of 100, an amount
            // of 50 fails and 100 is formatted into the message, while 100 or more passes.
            if (amount == decimal.Zero)
            {
                return default;
            }

            var min = GetMinRequiredAmount(model);
            if (amount >= min)
            {
                return default;
            }

            var minString = _moneyFormatter.FormatWithPrecision(
                min,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return
                string.Format(
                    MobileStrings.TheAmountMustBeEqualOrGreaterThan_0_,
                    minString);
        }

        private string? CheckThatAmountGreaterThanAvailableFunds(IRestartCopyingViewModel model)
        {
            var value = model.Amount;
            if (value == decimal.Zero)
            {
                return default;
            }

            // Unknown funds let every amount pass this rule.
            if (model.AvailableFunds is null)
            {
                // avoid validation if funds are unknown yet because their availability isn't checked
                return default;
            }

            // Negative funds are treated like unknown funds and pass. Otherwise an amount of 150
            // against funds of 120 fails and 120 becomes the stated maximum, while 120 or less
            // passes.
            if (model.AvailableFunds < decimal.Zero || value <= model.AvailableFunds)
            {
                // avoid validation if availability of funds isn't checked
                return default;
            }

            var maxString = _moneyFormatter.FormatWithPrecision(
                model.AvailableFunds.Value,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return
                string.Format(
                    MobileStrings.TheAmountMustBeLessOrEqualThan_0_,
                    maxString);
        }

        private string? CheckThatAvailableFundsGreaterThanMinimumRequired(IRestartCopyingViewModel model)
        {
            var value = model.Amount;
            if (value == decimal.Zero)
            {
                return null;
            }
            if (model.AvailableFunds is null)
            {
                return null;
            }

            var min = GetMinRequiredAmount(model);
            // Compares the funds, not the amount: with a minimum of 100 and funds of 80, any
            // nonzero amount gets the not-enough-funds message.
            if (model.AvailableFunds >= min)
            {
                return default;
            }

            var minString = _moneyFormatter.FormatWithPrecision(
                min,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return
                string.Format(
                    MobileStrings.NotEnoughFundsTheAmountMustBeEqualOrGreaterThan_0_,
                    minString);
        }

        private static string? CheckThatAmountIsLessThenMaximumValue(IRestartCopyingViewModel model)
        {
            // A fixed upper bound, independent of currency and funds: 21474835.99 passes, and
            // 21474836 or more fails. Unlike the other rules, this one also checks a zero amount.
            return model.Amount < 21474836m ? null : MobileStrings.Copy_TheAmountExceedsTheMaxAllowedValue;
        }

        private static decimal GetMinRequiredAmount(IRestartCopyingViewModel model)
        {
            // A missing minimum counts as 0, so the two minimum rules then fail only for a
            // negative amount or negative funds.
            return model.MinInvestmentInAccountCurrency ?? 0;
        }
    }
}
