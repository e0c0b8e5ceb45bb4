/*
 * Base for every state that cannot exchange. CanExchange is false, the rate is null and Exchange
 * throws. Subclasses must define each transition and may hook Activate and Deactivate.
 */
using System;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public abstract class NotReadyExchangerState : IDeferExchangerState
    {
        public abstract IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger);
        public abstract IDeferExchangerState Disconnect();
        public abstract IDeferExchangerState Fail();
        public abstract IDeferExchangerState RequestExchanger();
        public abstract IDeferExchangerState HandleDispose();

        public bool CanExchange => false;

        public decimal? ExchangeRate => null;

        public virtual bool IsFaulted => false;

        public decimal Exchange(decimal value)
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Empty by default; overriding states call these base methods after their own work.
        /// </summary>
        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }
    }
}
