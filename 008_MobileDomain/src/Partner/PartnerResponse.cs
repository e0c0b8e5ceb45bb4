/*
 * Server result that carries either a partner on success or an error through the base
 * ServerResult. Partner stays null in the error case.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;

namespace Mobile.Domain.Partner
{
    public class PartnerResponse : ServerResult
    {
        public IPartner? Partner { get; }

        public PartnerResponse(IPartner partner) : base()
        {
            Partner = partner;
        }

        public PartnerResponse(Error error) : base(error)
        {
        }
    }
}
