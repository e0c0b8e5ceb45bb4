/*
 * Binds a double-valued indicator parameter to a single numeric input control. The parameter name
 * becomes the control's hint, and the value is bound with validation. Minimum, maximum and step
 * size are bound through converters. Each recycle of the holder is logged before the base cleanup
 * runs.
 */
using System.Linq.Expressions;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Droid.miriNex.CoreBinding.Binding;
using Mobile.Droid.miriNex.Extensions;
using Mobile.ViewModels.Chart.Settings.Parameters;
using MaterialIncrementableNumericControl = Mobile.Droid.miriNex.Views.Controls.MaterialIncrementableNumericControl;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart.Indicators.Parameters
{
    public class DoubleParameterRecyclerViewHolder : BaseRecyclerViewHolder<NumberParameterViewModel<double>>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DoubleParameterRecyclerViewHolder));

        public DoubleParameterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<NumberParameterViewModel<double>>, NumberParameterViewModel<double>> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // Min and max use NullableDoubleToDecimalConverter and step uses
            // DoubleToDecimalConverter, while the value itself is bound with no converter, unlike
            // the integer holder.
            bindingSet
                .BindOneWay(MaterialIncrementableNumericControl, (v, value) => v.Hint = value, vm => vm.Name)
                .BindWithValidation(MaterialIncrementableNumericControl, vm => vm.Value)
                .BindProperty(MaterialIncrementableNumericControl, v => v.MinValue, vm => vm.MinValue, NullableDoubleToDecimalConverter.Instance)
                .BindProperty(MaterialIncrementableNumericControl, v => v.MaxValue, vm => vm.MaxValue, NullableDoubleToDecimalConverter.Instance)
                .BindProperty(MaterialIncrementableNumericControl, v => v.StepSize, vm => vm.StepSize, Mobile.ViewModels.Converters.DoubleToDecimalConverter.Instance);
        }

        public override void OnViewRecycled()
        {
            // Logs at info level every time the holder is recycled, then lets the base class do
            // its recycling work.
            _logger.Info(nameof(OnViewRecycled));

            base.OnViewRecycled();
        }

        /// <summary>
        /// Get-only with no initializer and not set in the constructor, so it is always false.
        /// </summary>
        public bool DoNotMoveRegion { get; }

        /// <summary>
        /// Looked up by Resource.Id.Parameter on every access; the integer layout uses the same id.
        /// </summary>
        private MaterialIncrementableNumericControl MaterialIncrementableNumericControl =>
            FindViewById<MaterialIncrementableNumericControl>(Resource.Id.Parameter);
    }
}
