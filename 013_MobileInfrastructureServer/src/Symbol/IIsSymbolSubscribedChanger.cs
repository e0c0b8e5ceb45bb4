/*
 * Marks batches of symbol ids as subscribed or as unsubscribed.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Symbol;

public interface IIsSymbolSubscribedChanger
{
	void MarkAsSubscribed(IEnumerable<long> symbolIds);
	void MarkAsUnsubscribed(IEnumerable<long> symbolIds);
}
