/*
 * Builds the color parameter rows shown on each chart colors tab. Create chooses a per-tab
 * iterator that yields one ChartColorsParameterViewModel per ChartColorParameter, and every row
 * shares the injected command and color-row factories. Several tabs depend on the local chart's
 * current period. A Heikin Ashi period swaps the candlestick and bar colors for their Heikin Ashi
 * counterparts. A tick period with T1 volume adds or replaces parameters on the dots, line and
 * area tabs. The per-tab methods are iterators, so the period is read when the sequence is
 * enumerated, not when Create is called.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.TickCharts;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

[Export(InstanceKind.FactoryMethod)]
public sealed class ChartColorsParametersSheetElementCollectionFactory: IChartColorsParametersSheetElementCollectionFactory
{
    private readonly IChartRepository _chartRepository;
    private readonly IColorAndOpacityRowParameterViewModelFactory _colorAndOpacityRowParameterViewModelFactory;
    private readonly IMobileRelayCommandFactory _mobileRelayCommandFactory;

    public ChartColorsParametersSheetElementCollectionFactory(
        IMobileRelayCommandFactory mobileRelayCommandFactory, 
        IColorAndOpacityRowParameterViewModelFactory colorAndOpacityRowParameterViewModelFactory,
        IChartRepository chartRepository)
    {
        _mobileRelayCommandFactory = mobileRelayCommandFactory;
        _colorAndOpacityRowParameterViewModelFactory = colorAndOpacityRowParameterViewModelFactory;
        _chartRepository = chartRepository;
    }

    /// <summary>
    /// Each enumeration of the returned sequence creates new view models. Whoever enumerates it
    /// owns the rows and is responsible for disposing them.
    /// </summary>
    public IEnumerable<IChartColorsParameterViewModel> Create(ChartColorsTabs tab)
    {
        // Create is not itself an iterator, so a ChartColorsTabs value outside the eight listed
        // cases throws ArgumentException at once rather than on enumeration.
        return tab switch
        {
            ChartColorsTabs.General => CreateGeneralParameters(),
            ChartColorsTabs.Candlesticks => CreateCandlesticksParameters(),
            ChartColorsTabs.Trades => CreateTradesParameters(),
            ChartColorsTabs.BarChart => CreateBarChartParameters(),
            ChartColorsTabs.DotsChart => CreateDotsChartParameters(),
            ChartColorsTabs.LineChart => CreateLineChartParameters(),
            ChartColorsTabs.AreaChart => CreateAreaChartParameters(),
            ChartColorsTabs.PriceLines => CreatePriceLinesParameters(),
            _ => throw new ArgumentException($"Unsupported tab type: {tab}", nameof(tab)),
        };
    }

    private IChartColorsParameterViewModel CreateParameter(ChartColorParameter parameter) =>
        new ChartColorsParameterViewModel(parameter, _colorAndOpacityRowParameterViewModelFactory,
            _mobileRelayCommandFactory);

    private IEnumerable<IChartColorsParameterViewModel> CreateGeneralParameters()
    {
        yield return CreateParameter(ChartColorParameter.Background);
        yield return CreateParameter(ChartColorParameter.CandlesticksGrid);
        yield return CreateParameter(ChartColorParameter.BarChartAxis);
        yield return CreateParameter(ChartColorParameter.PriceLineText);
        yield return CreateParameter(ChartColorParameter.PriceScalePulse);
    }

    /// <summary>
    /// The period type is checked anew on every read, so the result follows whatever period the
    /// local chart context holds at that moment.
    /// </summary>
    private bool IsHeikinAshi => _chartRepository.LocalChartContext.Period is HeikinAshiTimeFramePeriod;

    private IEnumerable<IChartColorsParameterViewModel> CreateCandlesticksParameters()
    {
        // The period is read once when enumeration starts. All four candlestick rows therefore
        // come from the same family, Heikin Ashi or plain, even if the period changes partway
        // through.
        var isHeikinAshi = IsHeikinAshi;
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiUpMainColor
            : ChartColorParameter.CandleUpMainColor);
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiUpBorderColor
            : ChartColorParameter.CandleUpBorderColor);
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiDownMainColor
            : ChartColorParameter.CandleDownMainColor);
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiDownBorderColor
            : ChartColorParameter.CandleDownBorderColor);
    }

    private IEnumerable<IChartColorsParameterViewModel> CreateTradesParameters()
    {
        yield return CreateParameter(ChartColorParameter.TradesArrowUp);
        yield return CreateParameter(ChartColorParameter.TradesArrowDown);
    }

    private IEnumerable<IChartColorsParameterViewModel> CreateBarChartParameters()
    {
        // As with candlesticks, the check is read once, so both bar rows match each other.
        var isHeikinAshi = IsHeikinAshi;
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiCandleUpMainColor
            : ChartColorParameter.CandleChartUpColor);
        yield return CreateParameter(isHeikinAshi
            ? ChartColorParameter.HeikinAshiCandleDownMainColor
            : ChartColorParameter.CandleChartDownColor);
    }

    /// <summary>
    /// True only for a tick period whose Value is TickBarVolume.T1. Time periods and tick periods
    /// with other volumes give false.
    /// </summary>
    private bool IsTickVolumeT1 =>
        _chartRepository.LocalChartContext.Period is TickFramePeriod { Value: TickBarVolume.T1 };

    private IEnumerable<IChartColorsParameterViewModel> CreateDotsChartParameters()
    {
        yield return CreateParameter(ChartColorParameter.DotChartHighLine);
        // On T1 tick charts the dots tab gets a second row, so it shows one row or two.
        if (IsTickVolumeT1)
        {
            yield return CreateParameter(ChartColorParameter.DotChartLowLine);
        }
    }

    private IEnumerable<IChartColorsParameterViewModel> CreateLineChartParameters()
    {
        yield return CreateParameter(ChartColorParameter.LineChart);
        // On T1 tick charts the line tab also gets a mid line row.
        if (IsTickVolumeT1)
        {
            yield return CreateParameter(ChartColorParameter.LineChartMidLine);
        }
    }

    private IEnumerable<IChartColorsParameterViewModel> CreateAreaChartParameters()
    {
        // On T1 tick charts the area tab gets four rows, with separate high and low lines and
        // fills. Any other period gets two rows, one line and one fill.
        if (IsTickVolumeT1)
        {
            yield return CreateParameter(ChartColorParameter.AreaChartHighLine);
            yield return CreateParameter(ChartColorParameter.AreaChartHighFill);
            yield return CreateParameter(ChartColorParameter.AreaChartLowLine);
            yield return CreateParameter(ChartColorParameter.AreaChartLowFill);
        }
        else
        {
            yield return CreateParameter(ChartColorParameter.AreaChartLine);
            yield return CreateParameter(ChartColorParameter.AreaChartFill);
        }
    }

    private IEnumerable<IChartColorsParameterViewModel> CreatePriceLinesParameters()
    {
        yield return CreateParameter(ChartColorParameter.CrosshairHorLine);
        yield return CreateParameter(ChartColorParameter.LastPriceLine);
    }
}
