/*
 * Declares the per-ctid variant of the sponsor product memento and its map, both taking all
 * behavior from generic bases.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Invite.SponsorProducts
{
    public class SponsorProductPerCtidMemento : PerCtidMementoBase<SponsorProductMemento>
    {
    }

    public class SponsorProductPerCtidMementoMap : PerCtidMementoBaseMap<SponsorProductPerCtidMemento, SponsorProductMemento>
    {
    }
}
