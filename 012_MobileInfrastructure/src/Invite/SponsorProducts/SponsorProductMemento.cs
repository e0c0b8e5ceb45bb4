/*
 * Holds the selected sponsor product's type, numeric id and uuid as a plain settable record for
 * persistence.
 */
using Mobile.Domain.Invite.SponsorProducts;

namespace Mobile.Infrastructure.Invite.SponsorProducts
{
    public class SponsorProductMemento
    {
        public SponsorProductType SelectedProductType { get; set; }

        public long SelectedProductId { get; set; }

        public string SelectedProductUuid { get; set; }
    }
}
