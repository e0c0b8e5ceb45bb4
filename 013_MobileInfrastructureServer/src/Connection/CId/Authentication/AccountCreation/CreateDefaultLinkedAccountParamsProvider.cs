/*
 * Builds the default account parameters for an environment from the user's country. It picks the
 * live or demo geo-IP factory and lets that factory turn the country into a currency and a
 * limited-risk flag. The promise base awaits this provider's ReadyAsync before calling
 * CreateForAccountType.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Geo;
using Core.Container;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    [Export(typeof(ICreateDefaultLinkedAccountParamsProvider))]
    public class CreateDefaultLinkedAccountParamsProvider : ReadyStatusWrapper, ICreateDefaultLinkedAccountParamsProvider
    {
        private readonly IGeoIpDemoAccountParametersFactory _geoIpDemoAccountParametersFactory;
        private readonly IGeoIpLiveAccountParametersFactory _geoIpLiveAccountParametersFactory;
        private readonly IUserCountryProvider _userCountryProvider;

        public CreateDefaultLinkedAccountParamsProvider(
            IUserCountryProvider userCountryProvider,
            IGeoIpLiveAccountParametersFactory geoIpLiveAccountParametersFactory,
            IGeoIpDemoAccountParametersFactory geoIpDemoAccountParametersFactory)
            : base(userCountryProvider, geoIpLiveAccountParametersFactory, geoIpDemoAccountParametersFactory)
        {
            _userCountryProvider = userCountryProvider;
            _geoIpLiveAccountParametersFactory = geoIpLiveAccountParametersFactory;
            _geoIpDemoAccountParametersFactory = geoIpDemoAccountParametersFactory;
        }

        public CreateDefaultLinkedAccountParams CreateForAccountType(EnvironmentType environmentType)
        {
            var country = _userCountryProvider.Country;

            // Only Live selects the live factory; Demo, and any other environment value, falls to
            // the demo factory.
            IGeoIpAccountParametersFactory parametersFactory = environmentType == EnvironmentType.Live
                ? _geoIpLiveAccountParametersFactory
                : _geoIpDemoAccountParametersFactory;

            // The country is passed through unchanged, even when it is null.
            return parametersFactory.GetParamsByGeoIp(country);
        }
    }
}
