/*
 * Exposes a shared, mutable set of account ids that callers add to and read directly; the set
 * ignores duplicate ids.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IRevokedByUserAccountIdsProvider))]
    public class RevokedByUserAccountIdsProvider : MemoryTrackingObject, IRevokedByUserAccountIdsProvider
    {
        public HashSet<long> Ids { get; } = new();
    }
}
