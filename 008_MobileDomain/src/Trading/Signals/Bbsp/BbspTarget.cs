/*
 * Holds the latest data received for one symbol alias. Each update replaces that data, marks it
 * ready and raises Updated.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Trading.Signals.Bbsp;

public class BbspTarget : ReadyStatusProviderBase, IBbspTarget
{
    public BbspTarget(string symbolAlias)
    {
        SymbolAlias = symbolAlias;
    }

    public string SymbolAlias { get; }

    public IBbspTargetData Data { get; private set; }

    public void Update(IBbspTargetData newData)
    {
        Data = newData;
        // Marked ready before Updated is raised, so handlers already see the ready state.
        IsReady = true;
        Updated.Raise();
    }

    public event Action Updated;
}
