/*
 * Supplies the TimeSpan delay before unsubscription.
 */
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    public interface IUnsubscriptionDelayService
    {
        TimeSpan Delay { get; }
    }
}
