/*
 * A disposable decimal value source for realized profit and loss, created per dependency; history
 * tabs get one from a factory over net profit items.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.ValueSources;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public interface IRealizedPnLValueSource : IValueSourcePerDependency<decimal>, IDisposable
    {
    }
}
