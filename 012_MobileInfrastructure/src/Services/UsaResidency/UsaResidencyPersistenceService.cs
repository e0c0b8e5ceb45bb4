/*
 * Exposes IsUserFromUsa by reading from and writing to the injected memento directly. This class
 * saves nothing itself, so a written value lasts only as long as the memento is stored elsewhere.
 */
using Core.Container;
using Mobile.Domain.Services;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    [Export(typeof(IUsaResidencyPersistenceService))]
    public class UsaResidencyPersistenceService : IUsaResidencyPersistenceService
    {
        private readonly UsaResidencyMemento _memento;

        public UsaResidencyPersistenceService(UsaResidencyMemento memento)
        {
            _memento = memento;
        }

        public bool? IsUserFromUsa
        {
            get => _memento.IsUserFromUsa;
            set => _memento.IsUserFromUsa = value;
        }
    }
}
