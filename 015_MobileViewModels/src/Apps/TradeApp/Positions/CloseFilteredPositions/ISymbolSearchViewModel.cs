/*
 * Declares a symbol search panel: editable search text with a clear command and a hint. It holds a
 * UI-thread collection of selectable symbol rows and a command that toggles whether all symbols
 * are selected.
 */
using System;
using System.Linq;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.Domain.Repositories.Collections.Sorting;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Localization;
using StrongInject;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface ISymbolSearchViewModel : INotifyPropertyChanged, IDisposable
{
    void OnCollectionChanged();
    string SymbolSearchText { get; set; }
    bool AreAllSymbolsSelected { get; }
    string FindSymbolHint { get; }
    IUIThreadCollection<ISelectableSymbolViewModel> SelectableSymbolsList { get; }
    IMobileCommand ClearSymbolSearchTextCommand { get; }
    IMobileCommand ToggleAreAllSymbolsSelectedCommand { get; }
    /// <summary>
    /// Receives the already filtered positions, from which the rows' position counts are to be
    /// updated.
    /// </summary>
    void UpdatePositionsCount(IRepositoryItems<IPosition> filteredPositions);
}
