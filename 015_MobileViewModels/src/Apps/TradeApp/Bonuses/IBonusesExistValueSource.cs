/*
 * Boolean value source for whether bonuses exist. It restates Value beside a public
 * OnCollectionChanged hook and is disposable.
 */
using System;
using Core.Container;
using Core.Tools.Threading;
using Mobile.Domain.Bonuses;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.ValueSources;
using System.Linq;

namespace Mobile.ViewModels.Apps.TradeApp.Bonuses
{
    public interface IBonusesExistValueSource : IValueSource<bool>, IDisposable
    {
        bool Value { get; }
        void OnCollectionChanged();
    }
}
