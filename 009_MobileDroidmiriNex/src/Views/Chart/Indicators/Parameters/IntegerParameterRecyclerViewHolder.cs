/*
 * Binds an integer-valued indicator parameter to a single numeric input control, following the
 * same layout as the double holder. The difference is that both the value and the step go through
 * IntToDecimalConverter, and the bounds go through NullableIntToDecimalConverter. Each recycle is
 * logged.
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
    public class IntegerParameterRecyclerViewHolder : BaseRecyclerViewHolder<NumberParameterViewModel<int>>
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(IntegerParameterRecyclerViewHolder));

        public IntegerParameterRecyclerViewHolder(View itemView, IAndroidBindingContext context)
            : base(itemView, context)
        {
        }

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseRecyclerViewHolder<NumberParameterViewModel<int>>, NumberParameterViewModel<int>> bindingSet)
        {
            base.CreateBindings(view, bindingSet);

            // The value binding passes IntToDecimalConverter as its last argument and leaves the
            // two arguments before it null; min and max use the nullable converter.
            bindingSet
                .BindOneWay(MaterialIncrementableNumericControl, (v, value) => v.Hint = value, vm => vm.Name)
                .BindWithValidation(MaterialIncrementableNumericControl, vm => vm.Value, null, null, IntToDecimalConverter.Instance)
                .BindProperty(MaterialIncrementableNumericControl, v => v.MinValue, vm => vm.MinValue, NullableIntToDecimalConverter.Instance)
                .BindProperty(MaterialIncrementableNumericControl, v => v.MaxValue, vm => vm.MaxValue, NullableIntToDecimalConverter.Instance)
                .BindProperty(MaterialIncrementableNumericControl, v => v.StepSize, vm => vm.StepSize, IntToDecimalConverter.Instance);
        }

        public override void OnViewRecycled()
        {
            // Logs at info level on each recycle before the base class runs.
            _logger.Info(nameof(OnViewRecycled));
            base.OnViewRecycled();
        }

        /// <summary>
        /// The explicit false initializer equals the default, and with no setter the property is
        /// always false.
        /// </summary>
        public bool DoNotMoveRegion { get; } = false;

        /// <summary>
        /// Looked up by Resource.Id.Parameter on every access; the double layout uses the same id.
        /// </summary>
        private MaterialIncrementableNumericControl MaterialIncrementableNumericControl =>
            FindViewById<MaterialIncrementableNumericControl>(Resource.Id.Parameter);
    }
}
