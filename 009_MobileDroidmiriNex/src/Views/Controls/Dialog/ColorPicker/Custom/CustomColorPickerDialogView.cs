/*
 * A bottom sheet for picking a custom color, wired to a view model through bindings. Seven recent
 * color circles each take one of the view model's color view models as their data context. The
 * color area, selector and scale are bound to the color area view model, and the selector's circle
 * position and the scale position are written back to it. The toolbar's right image resets the
 * choice through ResetToDefaultCommand.
 */
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;
using Android.Views;
using Android.Widget;
using Mobile.Droid.miriNex.Extensions;
using Core.Binding.BindingContext;
using Core.Binding.Bindings;
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.Droid.ViewModels.Dialogs;
using Mobile.ViewModels.Controls.ColorPicker;

namespace Mobile.Droid.miriNex.Views.Controls.Dialog.ColorPicker.Custom;

public sealed class CustomColorPickerDialogView : BaseBottomSheetFragment<IDroidCustomColorPickerPageViewModel>
    {
        /// <summary>
        /// The base bottom sheet reads these sizing values: 0.35 as the part of full height, a
        /// minimum height of 300, and no expansion.
        /// </summary>
        public override float PartOfFullHeightTakenByBottomSheet => 0.35f;

        public override float MinHeight => 300f;

        protected override int LayoutId => Resource.Layout.btt_custom_color_picker_layout;

        public override bool IsExpandable => false;

        /// <summary>
        /// No title view; the toolbar's right view is an image built from the reset icon.
        /// </summary>
        protected override View CreateToolbarTitleView() => null;

        protected override View CreateToolbarRightView() => CreateViewExtensions.ToImageView(Resource.Drawable.color_picker_reset_icon, true, Context);

        protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<IDroidCustomColorPickerPageViewModel>, IDroidCustomColorPickerPageViewModel> bindingSet)
        {
            // Base bindings are created first, then this sheet's own.
            base.CreateBindings(view, bindingSet);

            bindingSet.BindDataContext(RecentColor1, vm => vm.CustomColorPickerViewModel.ColorViewModel1);
            bindingSet.BindDataContext(RecentColor2, vm => vm.CustomColorPickerViewModel.ColorViewModel2);
            bindingSet.BindDataContext(RecentColor3, vm => vm.CustomColorPickerViewModel.ColorViewModel3);
            bindingSet.BindDataContext(RecentColor4, vm => vm.CustomColorPickerViewModel.ColorViewModel4);
            bindingSet.BindDataContext(RecentColor5, vm => vm.CustomColorPickerViewModel.ColorViewModel5);
            bindingSet.BindDataContext(RecentColor6, vm => vm.CustomColorPickerViewModel.ColorViewModel6);
            bindingSet.BindDataContext(RecentColor7, vm => vm.CustomColorPickerViewModel.ColorViewModel7);

            // MainArgb, CurrentArgb and Colors use the default binding mode. CirclePosition and
            // Position use OneWayToSource, so they only write the views' positions back to the
            // view model.
            bindingSet.BindProperty(ColorArea, v => v.MainArgb, vm => vm.CustomColorPickerViewModel.ColorAreaViewModel.MainArgb);
            bindingSet.BindProperty(ColorSelector, v => v.CurrentArgb, vm => vm.CustomColorPickerViewModel.ColorAreaViewModel.CurrentArgb);
            bindingSet.BindProperty(ColorScale, v => v.Colors, vm => vm.CustomColorPickerViewModel.ColorAreaViewModel.ColorScale);
            bindingSet.BindProperty(ColorSelector, v => v.CirclePosition, vm => vm.CustomColorPickerViewModel.ColorAreaViewModel.ColorAreaPosition, BindingMode.OneWayToSource);
            bindingSet.BindProperty(ColorScale, v => v.Position, vm => vm.CustomColorPickerViewModel.ColorAreaViewModel.ColorScalePosition, BindingMode.OneWayToSource);

            // The toolbar's right image acts as the reset button.
            bindingSet.BindClick(ToolbarRightView, vm => vm.ResetToDefaultCommand);
        }

        /// <summary>
        /// Views are found by id on each access rather than cached.
        /// </summary>
        private ColorAreaView ColorArea => FindViewById<ColorAreaView>(Resource.Id.colorArea);

        private ColorSelectorView ColorSelector => FindViewById<ColorSelectorView>(Resource.Id.colorSelector);

        private ColorScaleView ColorScale => FindViewById<ColorScaleView>(Resource.Id.colorScale);

        /// <summary>
        /// The seven recent color circles map one-to-one to ColorViewModel1 through
        /// ColorViewModel7.
        /// </summary>
        private ColorCircleView RecentColor1 => FindViewById<ColorCircleView>(Resource.Id.recentColor1);
        private ColorCircleView RecentColor2 => FindViewById<ColorCircleView>(Resource.Id.recentColor2);
        private ColorCircleView RecentColor3 => FindViewById<ColorCircleView>(Resource.Id.recentColor3);
        private ColorCircleView RecentColor4 => FindViewById<ColorCircleView>(Resource.Id.recentColor4);
        private ColorCircleView RecentColor5 => FindViewById<ColorCircleView>(Resource.Id.recentColor5);
        private ColorCircleView RecentColor6 => FindViewById<ColorCircleView>(Resource.Id.recentColor6);
        private ColorCircleView RecentColor7 => FindViewById<ColorCircleView>(Resource.Id.recentColor7);
    }
