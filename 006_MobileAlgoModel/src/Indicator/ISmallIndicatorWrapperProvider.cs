/*
 * Declares how Small indicator wrappers are obtained, as root or nested: both calls take a chart
 * source, the indicator's CLR type, parameter values keyed by string and an algo context.
 */
using System;
using System.Collections.Generic;
using Mobile.AlgoModel.MarketApi;
using Mobile.AlgoModel.SymbolsApi.Small;

namespace Mobile.AlgoModel.Indicator;

public interface ISmallIndicatorWrapperProvider : IDisposable
{
    ISmallIndicatorWrapper CreateRoot(
        ISmallChartSource smallChartSource,
        Type clrIndicatorType,
        Dictionary<string, object> parameterValues,
        AlgoContext algoContext);

    ISmallIndicatorWrapper GetNested(
        ISmallChartSource smallChartSource,
        Type clrIndicatorType,
        Dictionary<string, object> parameterValues,
        AlgoContext algoContext);
}
