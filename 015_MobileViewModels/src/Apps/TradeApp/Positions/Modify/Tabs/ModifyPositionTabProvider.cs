using System;
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Services.Navigation.CloseScreen;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.Modify.Tabs;

/// <summary>
/// The tabs of the modify-position screen, in order: modify (the summary, size and side), protect (stop loss
/// and take profit), details and chart. Created through IModifyPositionTabProviderFactory with the screen's
/// contexts; it owns the tabs and disposes them, while the contexts stay the screen's.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IModifyPositionTabProvider))]
public sealed class ModifyPositionTabProvider : IModifyPositionTabProvider
{
	public ModifyPositionTabProvider(ICloseScreenService closeScreenService,
		ISizeContext sizeContext,
		IPositionContextViewModel positionContextViewModel,
		IPositionContext positionContext,
		IContext<TradeSide> tradeSideContext,
		ISymbolContext symbolContext,
		ISymbolInfoContextViewModel symbolInfoContextViewModel,
		IChartJsonContext localChartContext,
		IModifyPositionProtectTabViewModelFactory protectTabViewModelFactory,
		Func<ICloseScreenService, IPositionContext, ISizeContext, IContext<TradeSide>, ISymbolContext, IPositionContextViewModel, ModifyPositionModifyTabViewModel> modifyTabViewModelFactory,
		Func<IPositionContext, ModifyPositionDetailsTabViewModel> detailsTabViewModelFactory,
		Func<IChartJsonContext, ISymbolContext, IPositionContext, ModifyPositionChartTabViewModel> chartTabViewModelFactory)
	{
		Tabs = new ITabViewModel[]
		{
			modifyTabViewModelFactory(closeScreenService, positionContext, sizeContext, tradeSideContext, symbolContext, positionContextViewModel),
			protectTabViewModelFactory.Create(closeScreenService, positionContext, tradeSideContext, symbolContext, symbolInfoContextViewModel, positionContextViewModel),
			detailsTabViewModelFactory(positionContext),
			chartTabViewModelFactory(localChartContext, symbolContext, positionContext),
		};
	}

	public ITabViewModel[] Tabs { get; }

	public void Dispose()
	{
		foreach (var tab in Tabs)
			tab.Dispose();
	}
}
