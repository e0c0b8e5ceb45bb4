/*
 * Wraps one algo description as a sponsor product that can be listed and shared, exposing its id,
 * localized title and a type label. Sharing depends on the share-link service: Url is empty and
 * CanShare is false until that service reports ready. Every ready-state change is forwarded as
 * Invalidated so consumers re-read Url and CanShare. Dispose removes that forwarding, and Uuid is
 * always null for this product kind.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Algo;
using Mobile.Domain.Invite.SponsorProducts;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Invite.SponsorProducts
{
    [Export(InstanceKind.SemiSingleton, typeof(ISponsorProductAlgoInfo))]
    public class SponsorProductAlgoInfo : ISponsorProductAlgoInfo
    {
        private readonly AlgoInfo _algoInfo;
        private readonly IUserShareLinkService _userShareLinkService;

        public SponsorProductAlgoInfo(
            AlgoInfo algoInfo,
            IUserShareLinkService userShareLinkService)
        {
            _algoInfo = algoInfo;
            _userShareLinkService = userShareLinkService;

            // Without this subscription, views holding this product would keep a stale Url or
            // CanShare after the link service becomes ready.
            _userShareLinkService.IsReadyChanged += RaiseInvalidated;
        }

        public SponsorProductType ProductType => SponsorProductType.AlgoInfo;

        public long Id => _algoInfo.AlgorithmId;

        public string Uuid => null;

        public string ProductName => _algoInfo.LocalTitle;

        public string ProductTypeName
        {
            get
            {
                switch (_algoInfo.Type)
                {
                    case AlgoType.cBot:
                        return MobileStrings.cBot;
                    case AlgoType.Indicator:
                        return MobileStrings.Indicator;
                    case AlgoType.Plugin:
                        return MobileStrings.Plugin;
                    case AlgoType.WebViewPlugin:
                        return MobileStrings.WebViewPlugin;
                    // Any algo type outside the four listed ones gets the generic unknown label
                    // rather than throwing.
                    default:
                        return MobileStrings.Unknown;
                }
            }
        }

        /// <summary>
        /// The empty string stands for "no link yet"; GetAlgoUrl is only called once the service is
        /// ready.
        /// </summary>
        public string Url => _userShareLinkService.IsReady ? _userShareLinkService.GetAlgoUrl(_algoInfo) : string.Empty;

        public bool CanShare => _userShareLinkService.IsReady;

        public event Action Invalidated;

        public Task Share()
        {
            return _userShareLinkService.ShareAlgo(_algoInfo);
        }

        private void RaiseInvalidated()
        {
            Invalidated?.Invoke();
        }

        public void Dispose()
        {
            _userShareLinkService.IsReadyChanged -= RaiseInvalidated;
        }
    }
}
