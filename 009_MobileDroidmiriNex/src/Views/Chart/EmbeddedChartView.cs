/*
 * Compact chart view showing only the main panel, with no indicator list and no pinning. Prebind
 * hands the main panel its view model directly, and a binding keeps it current. A warning overlay
 * appears when the view model reports invalid data, and size changes are reported through
 * IViewWithSize. The controller hooks are empty, so the base lifecycle calls reach no controllers.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Core.Binding.BindingContext;
using Core.Tools.Extensions;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Chart.Panels;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Base.MvcAbstractions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Panels;
using System;
using System.Linq.Expressions;
using Mobile.ViewModels.Converters;

namespace Mobile.Droid.miriNex.Views.Chart
{
   [Register("mirinex.EmbeddedChartView")]
   public class EmbeddedChartView : ChartViewWithInnerControllers<EmbeddedChartView, IChartViewModel>, IViewWithSize
   {
      public EmbeddedChartView(Context context)
         : base(context)
      {
      }

      public EmbeddedChartView(Context context, IAttributeSet attrs)
         : base(context, attrs)
      {
      }

      protected override int LayoutId => Resource.Layout.embedded_chart_view;

      public event Action? SizeChanged;

      public override BindMode Prebind(IChartViewModel viewModel)
      {
         base.Prebind(viewModel);

         // Set directly before bindings are created, so the panel has its view model at once. The
         // binding below follows later changes.
         MainPanelView.DataContext = viewModel.PanelsCollectionViewModel.MainPanelViewModel;

         return BindMode.Early;
      }

      protected override void CreateBindings(BindingDescriptionSet<EmbeddedChartView, IChartViewModel> bindingSet)
      {
         base.CreateBindings(bindingSet);

         bindingSet
            .BindDataContext(MainPanelView, vm => vm.PanelsCollectionViewModel.MainPanelViewModel);

         // The warning's background is the chart configuration background, converted to ARGB.
         bindingSet
            .BindVisibility(InvalidDataWarning, vm => vm.HasInvalidDataError)
            .BindBackgroundToArgb(InvalidDataWarning, vm => vm.ColorsViewModel.Configuration.Background);
      }

      protected override void OnLayoutDetachedFromWindow()
      {
         base.OnLayoutDetachedFromWindow();

         // The base detach already invokes this hook, which is empty here, so this call has no
         // further effect.
         DisposeControllersIfNeeded();
      }

      protected override void CreateControllersIfPossible(IChartViewModel? newViewModel)
      {
      }

      protected override void OnSizeChanged(int width, int height, int oldWidth, int oldHeight)
      {
         base.OnSizeChanged(width, height, oldWidth, oldHeight);

         // Raised after the base handling, so listeners read the new Width and Height.
         SizeChanged?.Raise();
      }

      protected override void DisposeControllersIfNeeded()
      {
      }

      protected override void Localize()
      {
         base.Localize();

         InvalidDataTextView.Text = MobileStrings.ChartViewModel_InvalidChartDataMessage;
      }

      private MainPanelView MainPanelView
         => FindViewById<MainPanelView>(Resource.Id.embedded_chart_main_panel)!;

      private TextView InvalidDataTextView
         => FindViewById<TextView>(Resource.Id.embedded_chart_invalid_data_textview)!;

      private LinearLayout InvalidDataWarning
         => FindViewById<LinearLayout>(Resource.Id.embedded_chart_invalid_data_warning)!;

      int IViewWithSize.Width => Width;

      int IViewWithSize.Height => Height;
   }
}
