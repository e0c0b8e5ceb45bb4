/*
 * Declares one selectable row of a symbol list. The row has a selection flag with a toggle
 * command, the symbol id it stands for, and a label that carries a positions count.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;

public interface ISelectableSymbolViewModel : INotifyPropertyChanged, IDisposable
{
    void OnCollectionChanged();
    bool IsSelected { get; set; }
    string SymbolNameWithPositionsCount { get; }
    IMobileCommand ToggleSelectedCommand { get; }
    long SymbolModelId { get; }
    /// <summary>
    /// Supplies the count shown in SymbolNameWithPositionsCount.
    /// </summary>
    void SetPositionsCount(int count);
}
