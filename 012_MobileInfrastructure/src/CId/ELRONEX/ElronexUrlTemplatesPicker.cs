/*
 * Chooses which URL template to use from broker configuration entries, depending on the build's
 * UseFramesInMobile flag.
 */
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Configuration.Elronex;

namespace Mobile.Infrastructure.CId.ELRONEX
{
    [Export(typeof(IElronexUrlTemplatesPicker))]
    public sealed class ElronexUrlTemplatesPicker : IElronexUrlTemplatesPicker
    {
        private readonly IBuildConfiguration _elronexBuildConfiguration;

        public ElronexUrlTemplatesPicker(IBuildConfiguration elronexBuildConfiguration)
        {
            _elronexBuildConfiguration = elronexBuildConfiguration;
        }

        /// <summary>
        /// Two switches give four cases: with a token, the result is UrlWithToken when frames are
        /// off and FrameUrlWithToken when they are on; without a token, it is Url or FrameUrl.
        /// </summary>
        public string PickUrlTemplate(IOpenAccountInfo openAccountInfo, bool withToken)
        {
            if (withToken)
            {
                return !_elronexBuildConfiguration.ElronexBrokerInfo.UseFramesInMobile
                    ? openAccountInfo.UrlWithToken
                    : openAccountInfo.FrameUrlWithToken;
            }

            return !_elronexBuildConfiguration.ElronexBrokerInfo.UseFramesInMobile
                ? openAccountInfo.Url
                : openAccountInfo.FrameUrl;
        }

        /// <summary>
        /// The personal-area and deposit entries offer only token variants, so this overload and
        /// the next switch on the frames flag alone.
        /// </summary>
        public string PickUrlTemplate(IMyElronexInfo myElronexInfo)
        {
            return !_elronexBuildConfiguration.ElronexBrokerInfo.UseFramesInMobile
                ? myElronexInfo.UrlWithToken
                : myElronexInfo.FrameUrlWithToken;
        }

        public string PickUrlTemplate(IDepositInfo openAccountInfo)
        {
            return !_elronexBuildConfiguration.ElronexBrokerInfo.UseFramesInMobile
                ? openAccountInfo.UrlWithToken
                : openAccountInfo.FrameUrlWithToken;
        }
    }
}
