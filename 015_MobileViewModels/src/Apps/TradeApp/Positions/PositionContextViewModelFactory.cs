/*
 * Builds a PositionContextViewModel for a given position context, handing it the deposit-asset
 * sources, money formatter and calculated-values factory captured from the container. Each Create
 * call returns a new view model that makes and owns its own calculated-values helper. The captured
 * dependencies are shared by every view model this factory creates. Callers own the returned view
 * model and must dispose it to unhook its handlers.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

[Export(InstanceKind.InstancePerResolution, typeof(IPositionContextViewModelFactory))]
public sealed class PositionContextViewModelFactory : IPositionContextViewModelFactory
{
    private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
    private readonly IDepositAssetNameEagerValueSource _depositAssetNameEagerValueSource;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly Func<IPositionContext, IPositionContextCalculatedValues> _positionContextCalculatedValuesFactory;

    public PositionContextViewModelFactory(
        Func<IPositionContext, IPositionContextCalculatedValues> positionContextCalculatedValuesFactory,
        IDepositAssetNameEagerValueSource depositAssetNameEagerValueSource,
        IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource, IMoneyFormatter moneyFormatter
    )
    {
        _positionContextCalculatedValuesFactory = positionContextCalculatedValuesFactory;
        _depositAssetNameEagerValueSource = depositAssetNameEagerValueSource;
        _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
        _moneyFormatter = moneyFormatter;
    }

    public IPositionContextViewModel Create(
        IPositionContext positionContext)
    {
        // Argument order differs from this constructor: the view model takes the digits source
        // before the name source.
        return new PositionContextViewModel(
            positionContext,
            _positionContextCalculatedValuesFactory,
            _depositAssetDigitsEagerValueSource,
            _depositAssetNameEagerValueSource,
            _moneyFormatter
        );
    }
}
