/*
 * Validates the amount the user wants to remove from copying against the minimum unit of the
 * currency, a fixed upper limit and the funds available to remove. All four rules are attached to
 * the view model's Amount property and each returns null when it passes or a localized message
 * when it fails. Money values in messages are formatted with the view model's currency digits, and
 * the minimum is derived from those same digits. An amount of zero is skipped by every rule except
 * the upper limit check.
 */
using System;
using Core.Container;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds
{
    [Export(InstanceKind.Singleton, typeof(IRemoveFundsAmountValidator))]
    public class RemoveFundsAmountValidator : MobileValidatorBase<IRemoveFundsViewModel>, IRemoveFundsAmountValidator
    {
        #region Fields

        private readonly IMoneyFormatter _moneyFormatter;

        #endregion

        #region Construction

        public RemoveFundsAmountValidator(IMoneyFormatter moneyFormatter)
        {
            _moneyFormatter = moneyFormatter;

            // All four rules target Amount; the fixed upper limit rule is the only one that still
            // runs when Amount is zero.
            AddRule(nameof(IRemoveFundsViewModel.Amount), CheckThatAmountGreaterThanMinRequired);
            AddRule(nameof(IRemoveFundsViewModel.Amount), CheckThatAmountIsLessThenMaximumValue);
            AddRule(nameof(IRemoveFundsViewModel.Amount), CheckThatAvailableFundsGreaterThanMinimumRequired);
            AddRule(nameof(IRemoveFundsViewModel.Amount), CheckThatAmountGreaterThanAvailableFunds);

            // Available funds are read by two of the rules, so AvailableToRemove is registered as
            // a property these results depend on.
            AddDependentProperty(nameof(IRemoveFundsViewModel.AvailableToRemove));
        }

        #endregion

        #region Implementation

        private string CheckThatAmountGreaterThanMinRequired(IRemoveFundsViewModel model)
        {
            // Zero is treated as "no amount entered" and raises no error here.
            if (model.Amount == decimal.Zero)
                return null;

            var minRequiredAmount = GetMinRequiredAmount(model);

            if (model.Amount >= minRequiredAmount)
                return null;

            // When the currency digits are not known, the value is formatted with zero decimal
            // places.
            var minAmountAsString = _moneyFormatter.FormatWithPrecision(minRequiredAmount,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return string.Format(MobileStrings.TheAmountMustBeEqualOrGreaterThan_0_,
                                 minAmountAsString);
        }

        private string CheckThatAmountGreaterThanAvailableFunds(IRemoveFundsViewModel model)
        {
            if (model.Amount == decimal.Zero)
                return null;

            // A negative AvailableToRemove turns this check off; otherwise, with 100 available,
            // 100 passes and 100.01 fails.
            if (model.AvailableToRemove < decimal.Zero || model.Amount <= model.AvailableToRemove)
                return null;

            var minAmountAsString = _moneyFormatter.FormatWithPrecision(model.AvailableToRemove,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return string.Format(MobileStrings.TheAmountMustBeLessOrEqualThan_0_,
                                 minAmountAsString);
        }

        private static string CheckThatAmountIsLessThenMaximumValue(IRemoveFundsViewModel model)
        {
            // The limit is inclusive: an amount equal to this constant already fails.
            return model.Amount >= 21474836m
                ? MobileStrings.Copy_TheAmountExceedsTheMaxAllowedValue
                : null;
        }

        private string CheckThatAvailableFundsGreaterThanMinimumRequired(IRemoveFundsViewModel model)
        {
            if (model.Amount == decimal.Zero)
                return null;

            var minRequiredAmount = GetMinRequiredAmount(model);

            // This compares available funds, not the amount, with the minimum: with 2 digits and
            // 0.005 available, any non-zero amount fails.
            if (model.AvailableToRemove >= minRequiredAmount)
                return null;

            var minAmountAsString = _moneyFormatter.FormatWithPrecision(minRequiredAmount,
                model.CurrencyDigitsViewModel?.Value ?? 0);

            return string.Format(
                MobileStrings.NotEnoughFundsTheAmountMustBeEqualOrGreaterThan_0_,
                minAmountAsString);
        }

        /// <summary>
        /// Smallest amount the currency can express: 2 digits gives 10^-2 = 0.01; unknown digits
        /// count as 0 and give 1.
        /// </summary>
        private static decimal GetMinRequiredAmount(IRemoveFundsViewModel model)
        {
            return (decimal)Math.Pow(10, -(model.CurrencyDigitsViewModel?.Value ?? 0));
        }

        #endregion
    }
}
