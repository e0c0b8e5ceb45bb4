using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Partner;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Partner
{
    /// <summary>
    /// The partner id kept in the IB parameters storage (set when the invite link's partner id is loaded), read on
    /// each access; empty when there is none.
    /// </summary>
    [Export(typeof(IPartnerIdValueSource))]
    public class PartnerIdValueSource : AbstractValueSource<string>, IPartnerIdValueSource
    {
        private readonly ICTraderIBParametersStorage _cTraderIBParametersStorage;

        public PartnerIdValueSource(ICTraderIBParametersStorage cTraderIBParametersStorage)
        {
            _cTraderIBParametersStorage = cTraderIBParametersStorage;
        }

        public override string Value => _cTraderIBParametersStorage.PartnerId ?? string.Empty;
    }
}
