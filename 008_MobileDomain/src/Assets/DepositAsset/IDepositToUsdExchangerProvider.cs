/*
 * Disposable, readiness-reporting holder of a nullable defer exchanger, with a Changed event that
 * carries an IDeferExchanger?.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Assets.DepositAsset
{
  public interface IDepositToUsdExchangerProvider : IReadyStatusProvider, IDisposable
  {
    IDeferExchanger? Value { get; }

    event Action<IDeferExchanger?> Changed;
  }
}
