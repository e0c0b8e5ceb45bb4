/*
 * Builds a FIFO of memento queue items from the priority list, resolving each type to its identity
 * through the identity map. Items come out in priority order through TryDequeue. Remove drops an
 * entry by identity before it is dequeued, for example once it has been handled elsewhere.
 */
using System.Collections.Generic;
using Core.Container;
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Persistence.PersistenceService
{
    [Export(InstanceKind.MultiInstancePerApp, typeof(IMementoesLoadingQueue))]
    public class MementoesLoadingQueue : IMementoesLoadingQueue
    {
        private readonly IMementoesIdentityMap _mementoesIdentityMap;
        private readonly LinkedList<MementoQueueItem> _queueItems;

        public MementoesLoadingQueue(IMementoesLoadingPriority mementoesLoadingPriority, IMementoesIdentityMap mementoesIdentityMap)
        {
            _mementoesIdentityMap = mementoesIdentityMap;
            _queueItems = new LinkedList<MementoQueueItem>();

            foreach (var memento in mementoesLoadingPriority.MementoesByPriority)
            {
                // Throws InvalidOperationException if a priority type has no registered identity,
                // so construction fails as a whole.
                var mementoIdentity = mementoesIdentityMap.GetMementoIdentity(memento);
                var queueItem = new MementoQueueItem(mementoIdentity, memento);
                _queueItems.AddLast(queueItem);
            }
        }

        /// <summary>
        /// Returns null once the queue is empty, and the caller stops on null. Each call takes the
        /// head item, so each item is returned at most once.
        /// </summary>
        public MementoQueueItem? TryDequeue()
        {
            if (_queueItems.Count == 0)
                return null;

            var item = _queueItems.First!.Value;
            _queueItems.RemoveFirst();;
            return item;
        }

        /// <summary>
        /// LinkedList.Remove deletes the first item equal to the new one. Because equality uses
        /// Identity only, the looked-up type does not affect the match. An identity that is
        /// registered but not queued leaves the list unchanged, and an unregistered identity throws
        /// from GetMementoType.
        /// </summary>
        public void Remove(string identity)
        {
            _queueItems.Remove(new MementoQueueItem(identity, _mementoesIdentityMap.GetMementoType(identity)));
        }
    }
}
