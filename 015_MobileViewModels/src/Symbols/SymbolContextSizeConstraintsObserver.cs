/*
 * Watches the symbol in a symbol context and raises a separate event when its stake, unit or lot
 * size constraints change. Copies of the last seen constraints are compared with the symbol's
 * current ones on every context update, and only after any events are raised are the copies
 * replaced. Because copies are stored rather than references, a change made inside the symbol's
 * own constraint objects still shows up as a difference.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols
{
    [Export(typeof(ISymbolContextSizeConstraintsObserver))]
    public class SymbolContextSizeConstraintsObserver : ISymbolContextSizeConstraintsObserver
    {
        private readonly ISymbolContext _symbolContext;
        private ISizeConstraints _lastLots;
        private ISizeConstraints _lastStakes;
        private ISizeConstraints _lastUnits;

        public SymbolContextSizeConstraintsObserver(ISymbolContext symbolContext)
        {
            _symbolContext = symbolContext;
            _symbolContext.Updated += SymbolContextOnUpdated;
            var symbol = _symbolContext.Value;
            UpdateLastConstraints(symbol);
        }

        public event Action LotsChanged;
        public event Action UnitsChanged;
        public event Action StakesChanged;

        private void UpdateLastConstraints(ISymbol symbolModel)
        {
            _lastStakes = CreateSizeConstraints(symbolModel.StakeConstraints);
            _lastUnits = CreateSizeConstraints(symbolModel.UnitsConstraints);
            _lastLots = CreateSizeConstraints(symbolModel.LotsConstraints);
        }

        /// <summary>
        /// A null input stays null; otherwise a new object keeps just Min, Max and Step.
        /// </summary>
        private static SizeConstraints CreateSizeConstraints(ISizeConstraints sizeConstraints)
        {
            return sizeConstraints != null
                ? new SizeConstraints(sizeConstraints.Min, sizeConstraints.Max, sizeConstraints.Step)
                : null;
        }

        private void SymbolContextOnUpdated()
        {
            var symbol = _symbolContext.Value;
            if (IsSizeConstraintsChanged(_lastStakes, symbol.StakeConstraints))
                StakesChanged.Raise();
            if (IsSizeConstraintsChanged(_lastUnits, symbol.UnitsConstraints))
                UnitsChanged.Raise();
            if (IsSizeConstraintsChanged(_lastLots, symbol.LotsConstraints))
                LotsChanged.Raise();
            // The copies are refreshed after the comparisons; refreshing them first would make
            // every comparison see equal values.
            UpdateLastConstraints(symbol);
        }

        /// <summary>
        /// Null to null counts as unchanged, and null on one side only counts as a change.
        /// Otherwise any difference in Min, Max or Step counts; for example, Step going from 0.01
        /// to 0.1 with the same bounds raises the event.
        /// </summary>
        private static bool IsSizeConstraintsChanged(ISizeConstraints old, ISizeConstraints current)
        {
            if (old == null)
                return current != null;
            if (current == null)
                return true;
            return old.Max != current.Max || old.Min != current.Min || old.Step != current.Step;
        }


        public void Dispose()
        {
            _symbolContext.Updated -= SymbolContextOnUpdated;
        }
    }
}
