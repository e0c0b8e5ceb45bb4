/*
 * Resolves the URL template for each broker page by picking the relevant entry from the build
 * configuration's broker info and passing it to IElronexUrlTemplatesPicker.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexUrlTemplatesProvider))]
    public sealed class ElronexUrlTemplatesProvider : IElronexUrlTemplatesProvider
    {
        private readonly IBuildConfiguration _elronexBuildConfiguration;
        private readonly IElronexUrlTemplatesPicker _urlTemplatesPicker;

        public ElronexUrlTemplatesProvider(IBuildConfiguration elronexBuildConfiguration, IElronexUrlTemplatesPicker urlTemplatesPicker)
        {
            _elronexBuildConfiguration = elronexBuildConfiguration;
            _urlTemplatesPicker = urlTemplatesPicker;
        }

        /// <summary>
        /// Only EnvironmentType.Demo selects the demo account entry; every other environment value
        /// falls through to the live account entry. withToken is passed on so the picker can choose
        /// between the token and tokenless templates.
        /// </summary>
        public string GetCreateAccountUrlTemplate(EnvironmentType environmentType, bool withToken)
        {
            var openAccountInfo = environmentType == EnvironmentType.Demo
                ? _elronexBuildConfiguration.ElronexBrokerInfo.OpenDemoAccountInfo
                : _elronexBuildConfiguration.ElronexBrokerInfo.OpenLiveAccountInfo;

            return _urlTemplatesPicker.PickUrlTemplate(openAccountInfo, withToken);
        }

        /// <summary>
        /// This page and the deposit page use a fixed entry, so only the frames setting affects
        /// their result.
        /// </summary>
        public string GetMyELRONEXUrlTemplate()
        {
            return _urlTemplatesPicker.PickUrlTemplate(_elronexBuildConfiguration.ElronexBrokerInfo.MyElronexInfo);
        }

        public string GetQuickDepositUrlTemplate()
        {
            return _urlTemplatesPicker.PickUrlTemplate(_elronexBuildConfiguration.ElronexBrokerInfo.DepositInfo);
        }
    }
}
