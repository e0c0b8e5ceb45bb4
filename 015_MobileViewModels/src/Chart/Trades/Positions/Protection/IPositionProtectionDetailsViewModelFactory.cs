/*
 * Declares the factory that builds a protection details view model for one position protection.
 * The caller passes in the protection price source and an entry price source that carries
 * validation, so both exist before Create is called.
 */
using Core.Container;
using Mobile.Domain.Trade.Calculations;
using Mobile.ViewModels.Chart.Services;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Localization;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.Domain.Protection;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IPositionProtectionDetailsViewModelFactory
{
    IProtectionDetailsViewModel Create(IPositionProtection protection, IProtectionPriceValueSource protectionPriceValueSource, IEntryPriceValidatableValueSource entryPriceValidatableValueSource);
}
