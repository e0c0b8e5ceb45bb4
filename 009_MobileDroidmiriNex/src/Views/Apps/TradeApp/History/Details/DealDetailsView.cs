using System.Globalization;
using Android.Views;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Extensions;
using Mobile.Droid.miriNex.Views.Main;
using Mobile.Droid.Infrastructure.Views;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;

namespace Mobile.Droid.miriNex.Views.Apps.TradeApp.History.Details;

/// <summary>
/// Details screen of a closing deal: symbol, direction, entry and close price, gross profit, swap,
/// commission and net profit, each as "label: value".
/// </summary>
public class DealDetailsView : BaseFullScreenFragment<DealDetailsViewModel>
{
    protected override int LayoutId => Resource.Layout.DealDetailsView;

    private SmallProgressBar ProgressBar => FindViewById<SmallProgressBar>(Resource.Id.SmallProgressBar);

    private TextView Field(int id) => FindViewById<TextView>(id);

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseFragment<DealDetailsViewModel>, DealDetailsViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        bindingSet.BindVisibility(ProgressBar, vm => vm.IsLoading)
            .BindOneWay(Field(Resource.Id.dealDetails_symbol), (v, text) => v.Text = $"{MobileStrings.Symbol}: {text}", vm => vm.SymbolName)
            .BindOneWay(Field(Resource.Id.dealDetails_direction), (v, text) => v.Text = $"{MobileStrings.Direction}: {text}", vm => vm.DirectionText)
            .BindOneWay(Field(Resource.Id.dealDetails_entryPrice), (v, price) => v.Text = $"{MobileStrings.EntryPrice}: {price?.ToString(CultureInfo.CurrentCulture)}", vm => vm.EntryPrice)
            .BindOneWay(Field(Resource.Id.dealDetails_closePrice), (v, price) => v.Text = $"{MobileStrings.Price}: {price?.ToString(CultureInfo.CurrentCulture)}", vm => vm.ExecutionPrice)
            .BindOneWay(Field(Resource.Id.dealDetails_grossProfit), (v, text) => v.Text = $"{MobileStrings.RealisedGrossPnLShort}: {text}", vm => vm.GrossProfit)
            .BindOneWay(Field(Resource.Id.dealDetails_swap), (v, text) => v.Text = $"{MobileStrings.RealisedSwapsShort}: {text}", vm => vm.Swap)
            .BindOneWay(Field(Resource.Id.dealDetails_commission), (v, text) => v.Text = $"{MobileStrings.Commission}: {text}", vm => vm.Commission)
            .BindOneWay(Field(Resource.Id.dealDetails_netProfit), (v, text) => v.Text = $"{MobileStrings.RealisedNetPnLShort}: {text}", vm => vm.NetProfit);
    }
}
