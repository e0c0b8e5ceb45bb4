/*
 * Reports changes of units, stakes and lots as three separate events, and is disposable.
 */
using System;

namespace Mobile.ViewModels.Symbols
{
    public interface ISymbolContextSizeConstraintsObserver : IDisposable
    {
        event Action UnitsChanged;
        event Action StakesChanged;
        event Action LotsChanged;
    }
}
