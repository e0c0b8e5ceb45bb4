/*
 * Keeps targets by symbol alias: SymbolAliases lists the aliases, GetOrCreate hands out an IRW
 * wrapper, TargetCreated reports new targets, and Update takes a batch of target data.
 */
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.Trading.Signals.Bbsp;
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Trading.Signals.Bbsp
{
    public interface IBbspTargetStorage
    {
        event Action<IBbspTarget> TargetCreated;

        IReadOnlyCollection<string> SymbolAliases { get; }

        IRW<IBbspTarget> GetOrCreate(string symbolAlias);

        void Update(IReadOnlyCollection<IBbspTargetData> bbspTargetDatas);
    }
}
