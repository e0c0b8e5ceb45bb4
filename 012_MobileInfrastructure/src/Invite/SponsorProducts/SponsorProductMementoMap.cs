/*
 * Maps the three memento properties to named fields for the Core mapper. The product type is
 * stored as an integer enum value, while id and uuid map directly.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Invite.SponsorProducts;

namespace Mobile.Infrastructure.Invite.SponsorProducts
{
    public class SponsorProductMementoMap : ClassMap<SponsorProductMemento>
    {
        public SponsorProductMementoMap()
        {
            MapIntEnum("SelectedProductType", m => m.SelectedProductType, (m, value) => m.SelectedProductType = value);
            Map("SelectedProductId", m => m.SelectedProductId, (m, value) => m.SelectedProductId = value);
            Map("SelectedProductUuid", m => m.SelectedProductUuid, (m, value) => m.SelectedProductUuid = value);
        }
    }
}
