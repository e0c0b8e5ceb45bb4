/*
 * Inflates action_bar_view immediately and binds one way from the view model. PlainTitle flows
 * into Title, and the top right buttons view gets the toolbar items collection of
 * TopRightButtonsViewModel as its items source.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.Infrastructure.Views;
using Mobile.ViewModels.Controls.ActionBar;

namespace Mobile.Droid.miriNex.Views.Controls;

/// <summary>
/// The content of the toolbar: the current screen's plain title and its top right buttons.
/// </summary>
[Register("ctrader.ActionBarView")]
public class ActionBarView : BindableView<ActionBarView, IActionBarViewModel>
{
    /// <summary>
    /// Holds the last title set, so the getter answers even when no title view has been found.
    /// </summary>
    private string _title;

    public ActionBarView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.action_bar_view;

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    private TextView TitleView => FindViewById<TextView>(Resource.Id.actionBarTitle);

    private HorizontalIconButtonsView TopRightButtons => FindViewById<HorizontalIconButtonsView>(Resource.Id.actionBarTopRightButtons);

    public string Title
    {
        get => _title;
        set
        {
            _title = value;
            // TitleView is null until the layout is in place; in that case only the field is
            // updated.
            if (TitleView is { } titleView)
            {
                titleView.Text = value;
            }
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<ActionBarView, IActionBarViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.Title).To(vm => vm.PlainTitle).OneWay();
        // The items come through TopRightButtonsViewModel, so binding them requires that view
        // model to be present on the action bar view model.
        bindingSet.Bind(TopRightButtons).For(v => v.ItemsSource).To(vm => vm.TopRightButtonsViewModel.TabToolbarItemViewModelUIThreadCollection).OneWay();
    }
}
