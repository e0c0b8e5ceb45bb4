/*
 * Holds the stored answer to whether the user is from the USA.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    public class UsaResidencyMemento : IRootMemento, IStorableMemento
    {
        public bool? IsUserFromUsa { get; set; }
    }
}
