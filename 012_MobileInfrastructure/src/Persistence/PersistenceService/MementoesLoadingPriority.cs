/*
 * Fixes the order in which the listed mementoes are taken off the loading queue.
 * MementoesLoadingQueue reads MementoesByPriority once and enqueues each type in this order.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Mobile.Infrastructure.Connection.CId;
using Mobile.Infrastructure.Connection.Server;
using Mobile.Infrastructure.Instrumentation;
using Mobile.Infrastructure.Persistence.Mementoes;
using Mobile.Infrastructure.Server.Connection.CId.Authentication;
using Mobile.Infrastructure.Server.PersistingMechanism.Users;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    [Export(InstanceKind.SingleInstancePerApp, typeof(IMementoesLoadingPriority))]
    public class MementoesLoadingPriority : IMementoesLoadingPriority
    {
        /// <summary>
        /// The array order is the dequeue order, so CidTraderAccountsMemento comes first and
        /// VersionMemento last. Each type must be registered in MementoesIdentityMap, or the queue
        /// constructor throws InvalidOperationException. The same array instance is returned on
        /// every read.
        /// </summary>
        public IEnumerable<Type> MementoesByPriority { get; } = new[]
        {
            typeof(CidTraderAccountsMemento),
            typeof(CIdLoginMemento),
            typeof(LastLoggedInAccountMemento),
            typeof(CIdProxyListMemento),
            typeof(ServerProxyListMemento),
            typeof(CleanupFileCachesMemento),
            typeof(VersionMemento)
        };
    }
}
