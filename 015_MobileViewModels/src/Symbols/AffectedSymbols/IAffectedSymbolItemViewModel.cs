/*
 * One affected symbol row with its name, its description and a command that shows the symbol
 * overview; it is disposable.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Symbols.AffectedSymbols
{
    public interface IAffectedSymbolItemViewModel : IDisposable
    {
        string Name { get; }
        string Description { get; }
        IMobileCommand ShowSymbolOverviewCommand { get; }
    }
}
