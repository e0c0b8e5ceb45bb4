/*
 * Exposes the invite app name as a singleton property backed by a lazily resolved memento. Reads
 * return the memento's value, and each write updates the memento and then asks the persistence
 * service to save that memento type. The memento is only resolved on first get or set.
 */
using Core.Container;
using System;

namespace Mobile.Domain.Persistence
{
    [Export(InstanceKind.Singleton, typeof(IInviteAppNamePersistenceService))]
    public class InviteAppNamePersistenceService : IInviteAppNamePersistenceService
    {
        private readonly Lazy<InviteAppNameMemento> _mementoLazy;
        private readonly IPersistenceService _persistenceService;

        public InviteAppNamePersistenceService(Lazy<InviteAppNameMemento> mementoLazy,
                                               IPersistenceService persistenceService)
        {
            _mementoLazy = mementoLazy;
            _persistenceService = persistenceService;
        }

        public string InviteAppName
        {
            // A never-set or null name reads as an empty string, so callers never get null.
            get => _mementoLazy.Value.InviteAppName ?? string.Empty;
            set
            {
                _mementoLazy.Value.InviteAppName = value;
                // The save request's result is neither awaited nor kept, so the setter returns
                // without waiting for the write.
                _persistenceService.SaveMementoByTypeAsync(typeof(InviteAppNameMemento));
            }
        }
    }
}
