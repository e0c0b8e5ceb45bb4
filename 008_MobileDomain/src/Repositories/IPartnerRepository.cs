/*
 * Holds an optional partner that is fetched through RequestPartner, with an Updated event.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Partner;

namespace Mobile.Domain.Repositories
{
    public interface IPartnerRepository : IReadyStatusProvider
    {
        IPartner? Partner { get; }

        void RequestPartner();

        event Action Updated;
    }
}
