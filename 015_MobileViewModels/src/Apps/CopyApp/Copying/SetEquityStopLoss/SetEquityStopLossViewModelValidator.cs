/*
 * Validates the equity level entered on the set equity stop loss screen against a minimum and a
 * maximum taken from value sources tied to the follower. A single rule on EquityLevel returns an
 * error message or null. When either source is invalidated, the rules are raised as changed so the
 * level is checked again against the new bounds. Dispose detaches from both sources before
 * disposing them.
 */
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

[Export(InstanceKind.ViewModel, typeof(ISetEquityStopLossViewModelValidator))]
public class SetEquityStopLossViewModelValidator : MobileValidatorBase<ISetEquityStopLossViewModel>, ISetEquityStopLossViewModelValidator
{
    private readonly IMaxEquityStopLossValueSource _maxEquityStopLossValueSource;
    private readonly IMinEquityStopLossValueSource _minEquityStopLossValueSource;
    private readonly IMoneyFormatter _moneyFormatter;

    public SetEquityStopLossViewModelValidator(
        [NotNull] IRepositoryItemProvider<IFollower> followerProvider,
        [NotNull] IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory,
        [NotNull] IMoneyFormatter moneyFormatter)
    {
        _moneyFormatter = moneyFormatter;
        _maxEquityStopLossValueSource = equityStopLossValueSourceFactory.CreateMaxEquityStopLossValueSource(followerProvider);
        _maxEquityStopLossValueSource.Invalidated += OnEquityStopLossValueSourceInvalidated;
        _minEquityStopLossValueSource = equityStopLossValueSourceFactory.CreateMinEquityStopLossValueSourceForFollower(followerProvider);
        _minEquityStopLossValueSource.Invalidated += OnEquityStopLossValueSourceInvalidated;
        AddRule(nameof(ISetEquityStopLossViewModel.EquityLevel), GetEquityLevelError);
    }

    [CanBeNull]
    private string GetEquityLevelError([NotNull] ISetEquityStopLossViewModel viewModel)
    {
        // No error is reported while the maximum is unknown, so the level isn't rejected before
        // the bounds are available.
        if (_maxEquityStopLossValueSource.Value == null)
        {
            return null;
        }

        if (IsEquityLevelValid(viewModel))
        {
            return null;
        }

        // A level below the minimum gets the minimum message, and any other invalid level,
        // including one above the maximum, gets the range message. For example, with a minimum of
        // 100 and a maximum of 5000, a level of 50 gives the minimum message and 6000 gives the
        // range message.
        if (viewModel.EquityLevel < _minEquityStopLossValueSource.Value)
        {
            // Currency digits fall back to 0 when the digits view model is missing.
            var formattedMinEquityStopLossValue = _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(_minEquityStopLossValueSource.Value.Value,
                viewModel.CurrencyNameViewModel?.Value, viewModel.CurrencyDigitsViewModel?.Value ?? 0);
            return string.Format(MobileStrings.YouCantSetEquityStopLossIfYourEquityIsBelow_0_, formattedMinEquityStopLossValue);
        }

        var formattedMaxEquityStopLossValue = _moneyFormatter.FormatWithPrecision(_maxEquityStopLossValueSource.Value.Value, viewModel.CurrencyDigitsViewModel?.Value ?? 0);
        return string.Format(MobileStrings.TheValueMustBeWithinTheRangeOfZeroTo_0, formattedMaxEquityStopLossValue);
    }

    private bool IsEquityLevelValid([NotNull] ISetEquityStopLossViewModel viewModel)
    {
        // A lifted comparison with a null operand is false, so a null minimum makes every level
        // invalid here, and the range message is then shown.
        return viewModel.EquityLevel >= _minEquityStopLossValueSource.Value && viewModel.EquityLevel <= _maxEquityStopLossValueSource.Value;
    }

    private void OnEquityStopLossValueSourceInvalidated()
    {
        RaiseRulesChanged();
    }

    [UsedImplicitly]
    public void Dispose()
    {
        _maxEquityStopLossValueSource.Invalidated -= OnEquityStopLossValueSourceInvalidated;
        _maxEquityStopLossValueSource.Dispose();
        _minEquityStopLossValueSource.Invalidated -= OnEquityStopLossValueSourceInvalidated;
        _minEquityStopLossValueSource.Dispose();
    }
}
