/*
 * Holds one side of a market depth row (a row creates one for ask and one for bid) as bindable
 * properties: price, volume, volume factor and visibility. Update fills the three values and then
 * shows the part; Hide clears them back to null and zero.
 */
using Mobile.Domain.Symbols.Quotes;
using Mobile.ViewModels.Base;

namespace Mobile.ViewModels.Apps.TradeApp.MarketDepth
{
    /// <summary>
    /// Starts hidden; the first Update shows it.
    /// </summary>
    public sealed class MarketDepthItemPartViewModel : ViewModel, IMarketDepthItemPartViewModel
    {
        private bool _isVisible;
        private Quote? _price;
        private decimal _volume;
        private decimal _volumeFactor;

        public bool IsVisible
        {
            get => _isVisible;
            private set => SetProperty(ref _isVisible, value);
        }

        public Quote? Price
        {
            get => _price;
            private set => SetProperty(ref _price, value);
        }

        public decimal Volume
        {
            get => _volume;
            private set => SetProperty(ref _volume, value);
        }

        public decimal VolumeFactor
        {
            get => _volumeFactor;
            private set => SetProperty(ref _volumeFactor, value);
        }

        /// <summary>
        /// The values are set before IsVisible, so a view that reacts to visibility already finds
        /// the new price and volume.
        /// </summary>
        public void Update(Quote price, decimal volume, decimal volumeFactor)
        {
            Price = price;
            Volume = volume;
            VolumeFactor = volumeFactor;
            IsVisible = true;
        }

        public void Hide()
        {
            // Visibility goes off first, so the view stops showing the part before its values are
            // reset to null and zero.
            IsVisible = false;
            Price = null;
            Volume = 0;
            VolumeFactor = 0;
        }
    }
}
