/*
 * A factory takes the modify screen's contexts, including size, trade side, position, symbol and a
 * chart JSON context, and returns a disposable provider that exposes the screen's tabs as an
 * array.
 */
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Info;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

public interface IModifyPositionTabProviderFactory
{
	/// <summary>
	/// Of the two factories for this screen, only this one receives the size and chart contexts;
	/// the protect tab factory does not.
	/// </summary>
	IModifyPositionTabProvider Create(ISizeContext sizeContext, IContext<TradeSide> tradeSideContext, ICloseScreenService closeScreenService, IPositionContext positionContext, ISymbolInfoContextViewModel symbolInfoContextViewModel, ISymbolContext symbolContext, IPositionContextViewModel positionContextViewModel, IChartJsonContext localChartContext);
}

public interface IModifyPositionTabProvider :
	IDisposable
{
	ITabViewModel[] Tabs { get; }
}
