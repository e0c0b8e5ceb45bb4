using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Bindings;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Controls.BalanceLine;

namespace Mobile.Droid.miriNex.Views.Main.BalanceLine;

/// <summary>
/// The line under the action bar that pages through the account's balance, free margin, sessions
/// and bonuses: it shows which page is selected, and a tap switches to the next page.
/// </summary>
[Register("ctrader.BalanceLineView")]
public class BalanceLineView : BindableView<BalanceLineView, IBalanceLineViewModel>
{
    private int _selectedTabIndex;
    private int _tabsCount;

    public BalanceLineView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.balance_line_view;

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    private TextView PageText => FindViewById<TextView>(Resource.Id.balanceLinePageText);

    public int SelectedTabIndex
    {
        get => _selectedTabIndex;
        set
        {
            _selectedTabIndex = value;
            UpdatePageText();
        }
    }

    public int TabsCount
    {
        get => _tabsCount;
        set
        {
            _tabsCount = value;
            UpdatePageText();
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<BalanceLineView, IBalanceLineViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.SelectedTabIndex).To(vm => vm.SelectedTabIndex).OneWay();
        bindingSet.Bind(this).For(v => v.TabsCount).To(vm => vm.TabsCount).OneWay();
        bindingSet.Bind(this).ForTargetBindingFactory(v => new ClickAndEnabilityBinding(v)).To(vm => vm.SwitchToNextPageCommand);
    }

    private void UpdatePageText()
    {
        if (PageText is { } pageText)
        {
            pageText.Text = _tabsCount > 0 ? $"{_selectedTabIndex + 1}/{_tabsCount}" : string.Empty;
        }
    }
}
