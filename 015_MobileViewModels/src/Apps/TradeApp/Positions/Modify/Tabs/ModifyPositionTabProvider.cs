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
/// The tabs of the modify-position screen, in order: protect (stop loss and take profit), details and
/// chart. Created through IModifyPositionTabProviderFactory with the screen's contexts; it owns the
/// tabs and disposes them, while the contexts stay the screen's. No tab here edits the size or shows
/// the position summary, so the factory's size context and position context view model go unused.
/// </summary>
[Export(InstanceKind.InstancePerDependency, typeof(IModifyPositionTabProvider))]
public sealed class ModifyPositionTabProvider : IModifyPositionTabProvider
{
	public ModifyPositionTabProvider(ICloseScreenService closeScreenService,
		IPositionContext positionContext,
		IContext<TradeSide> tradeSideContext,
		ISymbolContext symbolContext,
		ISymbolInfoContextViewModel symbolInfoContextViewModel,
		IChartJsonContext localChartContext,
		IModifyPositionProtectTabViewModelFactory protectTabViewModelFactory,
		Func<IPositionContext, ModifyPositionDetailsTabViewModel> detailsTabViewModelFactory,
		Func<IChartJsonContext, ISymbolContext, IPositionContext, ModifyPositionChartTabViewModel> chartTabViewModelFactory)
	{
		Tabs = new ITabViewModel[]
		{
			protectTabViewModelFactory.Create(closeScreenService, positionContext, tradeSideContext, symbolContext, symbolInfoContextViewModel, null),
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
