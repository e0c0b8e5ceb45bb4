using System;
using System.Linq;
using System.Threading.Tasks;
using Mobile.Domain.Chart;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Chart.Drawings;

/// <summary>
/// Guards adding a drawing: one symbol holds at most ChartConstants.MaxDrawingsCount drawings.
/// </summary>
public static class ShowDrawingsLimitService
{
    /// <summary>
    /// When the symbol already has the maximum number of drawings, shows the limit message and
    /// returns true (nothing may be added); otherwise shows nothing and returns false.
    /// </summary>
    public static async Task<bool> ShowDialogIfNeeded(string symbolName, IMainThreadDrawingRepository drawingRepository, IDialogService dialogService)
    {
        var drawingsCount = drawingRepository.Items.Count(drawing => string.Equals(drawing.SymbolName, symbolName, StringComparison.Ordinal));
        if (drawingsCount < ChartConstants.MaxDrawingsCount)
        {
            return false;
        }

        var message = string.Format(MobileStrings.DrawingsLimit_YouCanOnlyUseUpTo__0__DrawingsPerSymbol, ChartConstants.MaxDrawingsCount);
        await dialogService.ShowMessageBoxAsync(MobileStrings.AddDrawing, message, MobileStrings.OK);
        return true;
    }
}
