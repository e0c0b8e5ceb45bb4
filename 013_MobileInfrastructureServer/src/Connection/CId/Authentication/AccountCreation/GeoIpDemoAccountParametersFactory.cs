/*
 * Demo geo-IP parameters use the base behaviour unchanged: the demo currency for the country and a
 * limited-risk flag of false.
 */
using Mobile.Domain.Account;
using Core.Container;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    [Export(typeof(IGeoIpDemoAccountParametersFactory))]
    public class GeoIpDemoAccountParametersFactory : GeoIpAccountParametersFactoryBase, IGeoIpDemoAccountParametersFactory
    {
        public GeoIpDemoAccountParametersFactory(IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(defaultCurrencyByCountryDetectingService)
        {
        }
    }
}
