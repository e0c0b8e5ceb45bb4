/*
 * A singleton that holds the shared services and builds a new ChartPositionProtectionViewModel for
 * each protection, entry price source and panel passed in.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using System;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.Singleton, typeof(IChartPositionProtectionViewModelFactory))]
public class ChartPositionProtectionViewModelFactory : IChartPositionProtectionViewModelFactory
{
    private readonly IPositionProtectionDetailsViewModelFactory _positionProtectionDetailsViewModelFactory;
    private readonly IPositionProtectionIsValidValueSourceFactory _positionProtectionIsValidValueSourceFactory;
    private readonly IProtectionAdditionDetector _protectionAdditionDetector;
    private readonly IProtectionContextFactory _protectionContextFactory;
    /// <summary>
    /// This delegate takes any IProtection. Func is contravariant in its argument, so the view
    /// model accepts it where it expects a delegate over IPositionProtection.
    /// </summary>
    private readonly Func<IProtection, IProtectionPriceValueSource> _protectionPriceValueSourceFactory;
    private readonly IProtectionViewModelStateCalculator _protectionViewModelStateCalculator;

    public ChartPositionProtectionViewModelFactory(
        Func<IProtection, IProtectionPriceValueSource> protectionPriceValueSourceFactory,
        IPositionProtectionDetailsViewModelFactory positionProtectionDetailsViewModelFactory,
        IProtectionViewModelStateCalculator protectionViewModelStateCalculator,
        IPositionProtectionIsValidValueSourceFactory positionProtectionIsValidValueSourceFactory,
        IProtectionContextFactory protectionContextFactory,
        IProtectionAdditionDetector protectionAdditionDetector)
    {
        _protectionPriceValueSourceFactory = protectionPriceValueSourceFactory;
        _positionProtectionDetailsViewModelFactory = positionProtectionDetailsViewModelFactory;
        _protectionViewModelStateCalculator = protectionViewModelStateCalculator;
        _positionProtectionIsValidValueSourceFactory = positionProtectionIsValidValueSourceFactory;
        _protectionContextFactory = protectionContextFactory;
        _protectionAdditionDetector = protectionAdditionDetector;
    }

    /// <summary>
    /// Every call returns a fresh instance that shares the singleton's services. The factory keeps
    /// no reference to the result, so the caller must dispose it.
    /// </summary>
    public IChartProtectionViewModel Create(IPositionProtection positionProtection, IEntryPriceValidatableValueSource entryPriceValidatableValueSource, IPanelContext panelContext)
    {
        return new ChartPositionProtectionViewModel(
            positionProtection,
            entryPriceValidatableValueSource,
            panelContext,
            _protectionPriceValueSourceFactory,
            _positionProtectionDetailsViewModelFactory,
            _protectionViewModelStateCalculator,
            _positionProtectionIsValidValueSourceFactory,
            _protectionContextFactory,
            _protectionAdditionDetector);
    }
}
