/*
 * Holds one Bbsp level for a chart panel: its type, title, price and the panel's chart colors. It
 * also has a tap command whose action is empty, and pips text that is empty, until a subclass
 * overrides them.
 */
using Core.Binding.Core;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Commands;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

public class BbspLevelViewModel : ViewModel, IBbspLevelViewModel
{
    public BbspLevelViewModel(IPanelContext panelContext, BbspLevelType levelType, decimal price, string title,
        IMobileRelayCommandFactory relayCommandFactory)
    {
        PanelContext = panelContext;
        Title = title;
        LevelType = levelType;
        // The decimal price is converted once to double here, so 1.23450m becomes 1.2345.
        Price = (double)price;
        TapCommand = relayCommandFactory.Create(Tap, canExecuteAction: null);
        
        ColorsViewModel = panelContext.ChartContext.ColorsViewModel;
    }
    
    public IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    public BbspLevelType LevelType { get; }
    public double Price { get; }
    public string Title { get; }
    public IPanelContext PanelContext { get; }
    public IMobileCommand TapCommand { get; }
    
    virtual public string FormattedPips { get => string.Empty; }

    virtual protected void Tap()
    {
    }

    public override void Dispose()
    {
        // Disposes the command this view model created before the base cleanup runs.
        TapCommand.Dispose();

        base.Dispose();
    }
}
