/*
 * Draws a chart panel's title line: an optional title in the header color, followed by the visible
 * values, each in its own color and separated by commas. It listens for property changes on the
 * title view model, its colors view model and each value view model, and any change simply
 * invalidates the view so Draw runs again. Subscriptions are dropped on detach and rebuilt on
 * attach. Paints come from a shared cache keyed by color and text size, and measured text bounds
 * are kept in a per-view dictionary.
 */
using Android.Content;
using Android.Graphics;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Services.Cache;
using Mobile.Droid.miriNex.Views.Chart.Axes;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Views.Canvas;
using Java.Lang;
using Resource = Mobile.Droid.miriNex.Resource;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.Title;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Mobile.Droid.miriNex.Views.Chart.Title
{
    public class PanelTitleView : ViewWithMemoryTracking
    {
        private const string SeparatorText = ", ";
        /// <summary>
        /// Trailing spaces drop out of GetTextBounds, so an underscore is measured where a trailing
        /// space would be.
        /// </summary>
        private const string SpaceThatIsNotIgnoredByGetTextBounds = "_";
        /// <summary>
        /// Measured in place of SeparatorText, so the gap after the comma counts toward the
        /// advance.
        /// </summary>
        private const string SeparatorTextForMeasure = ",_";

        private readonly IPanelTitleViewModel _panelTitleViewModel;
        private readonly float _textSize;
        /// <summary>
        /// Holds measured bounds per text and paint key; this class never clears it.
        /// </summary>
        private readonly Dictionary<StringPaintKeyKey, Rect> _textBoundsCache = new();

        public PanelTitleView(Context context, IPanelTitleViewModel panelTitleViewModel) : base(context)
        {
            _textSize = Resources.GetDimension(Resource.Dimension.chart_floating_text_size);
            _panelTitleViewModel = panelTitleViewModel;
            // Subscribes right away. OnAttachedToWindow unsubscribes before subscribing, so the
            // first attach does not add the handlers twice.
            SubscribeToViewModel();
        }

        /// <summary>
        /// The header color is read on every call, so a changed color configuration shows on the
        /// next draw.
        /// </summary>
        private (PaintKey PaintKey, Paint Paint) GetHeaderPaint()
        {
            var paintKey = PaintFactory.CreateForText(_panelTitleViewModel.ColorsViewModel.Configuration.PanelTitleForeground.ToAndroidColor(), _textSize);
            return (paintKey, PaintCache.Instance.GetImmutablePaint(in paintKey));
        }

        private (PaintKey PaintKey, Paint Paint) GetValuePaint(Color color)
        {
            var paintKey = PaintFactory.CreateForText(color, _textSize);
            return (paintKey, PaintCache.Instance.GetImmutablePaint(in paintKey));
        }

        private void SubscribeToViewModel()
        {
            _panelTitleViewModel.PropertyChanged += OnViewModelPropertyChanged;
            _panelTitleViewModel.ColorsViewModel.PropertyChanged += OnViewModelPropertyChanged;

            // Each value's own property changes also trigger a redraw.
            foreach (var panelValueViewModel in _panelTitleViewModel.Values)
            {
                panelValueViewModel.PropertyChanged += OnViewModelPropertyChanged;
            }
        }

        private void UnsubscribeFromViewModel()
        {
            _panelTitleViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            _panelTitleViewModel.ColorsViewModel.PropertyChanged -= OnViewModelPropertyChanged;

            foreach (var panelValueViewModel in _panelTitleViewModel.Values)
            {
                panelValueViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var width = MeasureSpec.GetSize(widthMeasureSpec);

            GetFullText();
            var (headerPaintKey, _) = GetHeaderPaint();
            // Height is 1.5 tile heights, so a "()" bounds height of 20 px gives 30 px; width
            // takes whatever the spec offers.
            var height = (int)(GetTileHeight(headerPaintKey) * 1.5);

            SetMeasuredDimension(width, height);
        }

        /// <summary>
        /// Joins the visible values' display text with ", " and prefixes the title and a space when
        /// the title has characters. With no title and nothing visible, it returns an empty string.
        /// </summary>
        private string GetFullText()
        {
            var visibleItems = _panelTitleViewModel.Values.Where(v => v.IsVisible);

            if (!_panelTitleViewModel.Title.HasChars())
                return string.Join(SeparatorText, visibleItems.Select(v => v.DisplayValue));

            return _panelTitleViewModel.Title + " " + string.Join(SeparatorText, visibleItems.Select(v => v.DisplayValue));
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Unsubscribing first keeps the handler count at one, since the constructor already
            // subscribed.
            UnsubscribeFromViewModel();
            SubscribeToViewModel();
            // Redraws because values may have changed while detached and unsubscribed.
            Invalidate();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            UnsubscribeFromViewModel();
        }

        private int GetTileHeight(in PaintKey headerPaintKey)
        {
            // Measures "()" so the line height does not depend on the current title or values;
            // Draw also uses this value as the text baseline.
            return headerPaintKey.GetTextBounds("()", _textBoundsCache).Height();
        }

        public override void Draw(Canvas canvas)
        {
            var (headerPaintKey, headerPaint) = GetHeaderPaint();

            // The appended underscore makes the width include a gap after the title. The result is
            // measured even when the title is empty, but it is only used otherwise.
            var titleBounds = headerPaintKey.GetTextBounds(_panelTitleViewModel.Title + SpaceThatIsNotIgnoredByGetTextBounds, _textBoundsCache);
            var height = GetTileHeight(headerPaintKey);

            var x = 0;

            if (_panelTitleViewModel.Title.HasChars())
            {
                canvas.DrawText(_panelTitleViewModel.Title, x, height, headerPaint);

                x += titleBounds.Width();
            }

            // defaultPaint keeps the previously drawn value's paint, so each separator takes the
            // color of the value before it. It is assigned whenever anyVisibleBefore becomes true,
            // so .Value always holds a paint when read.
            var anyVisibleBefore = false;

            (PaintKey PaintKey, Paint Paint)? defaultPaint = null;

            foreach (var labelValue in _panelTitleViewModel.Values)
            {
                // Values with empty text are skipped even when visible, so they add no separator.
                if (!string.IsNullOrEmpty(labelValue.DisplayValue) && labelValue.IsVisible)
                {
                    if (anyVisibleBefore)
                    {
                        canvas.DrawText(SeparatorText, x, height, defaultPaint.Value.Paint);
                        x += defaultPaint.Value.PaintKey.GetTextBounds(SeparatorTextForMeasure, _textBoundsCache).Width();
                    }

                    var color = labelValue.Argb.ToAndroidColor();
                    var valuePaint = GetValuePaint(color);

                    canvas.DrawText(labelValue.DisplayValue, x, height, valuePaint.Paint);
                    // x moves by each measured width. For example, a title of width 50, then a
                    // value of width 30 and a separator of width 12, puts the next value at 92.
                    x = x + valuePaint.PaintKey.GetTextBounds(labelValue.DisplayValue, _textBoundsCache).Width();
                    anyVisibleBefore = true;

                    defaultPaint = valuePaint;
                }
            }
        }
    }
}
