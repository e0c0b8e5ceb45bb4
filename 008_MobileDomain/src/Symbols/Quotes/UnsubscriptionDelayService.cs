/*
 * Supplies a fixed five-second delay, which every UnsubscribeTimer built with it waits.
 */
using Core.Container;
using Core.Tools.Extensions;

namespace Mobile.Domain.Symbols.Quotes;

[Export(instanceKind: InstanceKind.Multiple, keyType: typeof(IUnsubscriptionDelayService))]
public class UnsubscriptionDelayService : IUnsubscriptionDelayService
{
    public TimeSpan Delay => 5.Seconds();
}
