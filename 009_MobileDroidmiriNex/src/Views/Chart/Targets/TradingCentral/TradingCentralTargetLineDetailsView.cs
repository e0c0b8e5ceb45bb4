using Android.Content;
using Android.Util;
using Android.Widget;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;
using Mobile.ViewModels.Extensions;

namespace Mobile.Droid.miriNex.Views.Chart.Targets.TradingCentral
{
    /// <summary>
    /// The target level's label, a small text placed just above its line at the panel's left edge: the
    /// level's side (take profit or stop loss) and the distance in pips from the current quote. It
    /// follows the panel's price transformation; a click on it runs SelectCommand.
    /// </summary>
    public class TradingCentralTargetLineDetailsView : TextView, IPriceTransformationChangedListener
    {
        private const float LabelPaddingInDiu = 4;

        private TradingCentralLevelType _tradingCentralLevelType;
        private string _pips;
        private double _price;
        private IPanelContext _panelContext;

        public TradingCentralTargetLineDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetTextSize(ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.chart_floating_text_size));
            var padding = (int)LabelPaddingInDiu.ToPixelsFloat();
            SetPadding(padding, padding, padding, padding);
            Click += (_, _) =>
            {
                if (SelectCommand?.CanExecute() == true)
                    SelectCommand.Execute();
            };
        }

        public TradingCentralLevelType TradingCentralLevelType
        {
            get => _tradingCentralLevelType;
            set
            {
                _tradingCentralLevelType = value;
                UpdateText();
            }
        }

        public string Pips
        {
            get => _pips;
            set
            {
                _pips = value;
                UpdateText();
            }
        }

        public double Price
        {
            get => _price;
            set
            {
                _price = value;
                Place();
            }
        }

        /// <summary>
        /// Moves the placing subscription from the old panel to the new one and takes its title colour.
        /// </summary>
        public IPanelContext PanelContext
        {
            get => _panelContext;
            set
            {
                _panelContext?.PriceTransformationChangedEvent.RemoveListener(this);
                _panelContext = value;
                _panelContext?.PriceTransformationChangedEvent.AddListener(this);
                if (_panelContext != null)
                    SetTextColor(_panelContext.ChartContext.ColorsViewModel.Configuration.PanelTitleForeground.ToAndroidColor());
                Place();
            }
        }

        public IMobileCommand SelectCommand { get; set; }

        public void OnYTransformationChanged() => Place();

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            Place();
        }

        private void UpdateText()
        {
            var title = _tradingCentralLevelType == TradingCentralLevelType.LanmeTor ? MobileStrings.LanmeTor : MobileStrings.StopLoss;
            Text = string.IsNullOrEmpty(_pips) ? title : $"{title}  {_pips}";
        }

        /// <summary>
        /// The label's bottom sits on the price's height; it stays where it is while the price cannot be placed.
        /// </summary>
        private void Place()
        {
            var yTransformation = _panelContext?.YTransformation;
            if (yTransformation != null)
                TranslationY = (float)yTransformation.GetPixelByPrice(_price) - Height;
        }
    }
}
