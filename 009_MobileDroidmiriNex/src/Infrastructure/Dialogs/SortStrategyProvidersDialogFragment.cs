/*
 * Lays out a sort-by dialog for strategy providers, with buttons for rank, ROI, copiers and live
 * copying capital, plus cancel. Localize sets each caption in code. CreateBindings ties each
 * button's click and enabled state to one command of the view model. A touch outside runs the same
 * CancelCommand as the cancel button.
 */
#nullable enable

using AndroidX.ConstraintLayout.Widget;
using Android.Widget;
using Google.Android.Material.Button;
using Mobile.Droid.miriNex.Views;
using Mobile.Droid.ViewModels.Apps.Copy;
using Android.OS;
using Android.Views;
using Core.Binding.BindingContext;
using Core.Binding.Core;
using Mobile.Droid.miriNex.Extensions;
using Mobile.LocalizedStrings;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs;

public sealed class SortStrategyProvidersDialogFragment : BaseDialogFragmentWithLayout<SortStrategyProvidersDialogFragmentViewModel>
{
    protected override int LayoutId => Resource.Layout.sort_strategy_providers_dialog_content;

    protected override bool IsTouchOutsideCancelable => true;

    /// <summary>
    /// These properties search the layout on every access and assert non-null, so the layout must
    /// define each of these ids.
    /// </summary>
    private TextView Title => this.FindViewById<TextView>(Resource.Id.title_text_view)!;
    private Button RankButton => this.FindViewById<Button>(Resource.Id.rank_button)!;
    private Button RoiButton => this.FindViewById<Button>(Resource.Id.roi_button)!;
    private Button CopiersButton => this.FindViewById<Button>(Resource.Id.copiers_button)!;
    private Button CopyingCapitalButton => this.FindViewById<Button>(Resource.Id.copying_capital_button)!;
    private MaterialButton CancelButton => this.FindViewById<MaterialButton>(Resource.Id.cancel_button)!;

    protected override void Localize(View view)
    {
        base.Localize(view);
        // The ROI caption is a fixed literal, while the other captions come from MobileStrings.
        RoiButton.Text = "ROI";
        CopiersButton.Text = MobileStrings.Copiers;
        CopyingCapitalButton.Text = MobileStrings.Copying_Capital_Live;
        CancelButton.Text = MobileStrings.Cancel;
        Title.Text = MobileStrings.SortBy;
        RankButton.Text = MobileStrings.Rank;
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragmentWithLayout<SortStrategyProvidersDialogFragmentViewModel>, SortStrategyProvidersDialogFragmentViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);
        // Because enability is bound, a sort button is disabled whenever its command cannot
        // execute.
        bindingSet
            .BindClickAndEnability(RankButton, vm => vm.SortByRankCommand)
            .BindClickAndEnability(RoiButton, vm => vm.SortByRoiCommand)
            .BindClickAndEnability(CopiersButton, vm => vm.SortByCopiersCommand)
            .BindClickAndEnability(CopyingCapitalButton, vm => vm.SortByCopyingCapitalCommand)
            .BindClickAndEnability(CancelButton, vm => vm.CancelCommand)
            .Bind(this).For(nameof(TouchedOutside)).To(vm => vm.CancelCommand);
    }
}
