/*
 * Feeds the view model's visible bottom items into the base items container as its ItemsSource.
 * One equally weighted text button is built per item inside the container. The Items property is a
 * typed view of ItemsSource, so the one-way binding writes straight into the base class's source.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Apps.BottomMenu;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Main.BottomMenu;

/// <summary>
/// The main activity's bottom menu: one button per visible bottom item, showing the item's caption
/// and running its command when tapped. The buttons are rebuilt when the items change.
/// </summary>
[Register("ctrader.BottomMenuView")]
public class BottomMenuView : ItemsContainerView<BottomMenuView, IBottomMenuViewModel, IBottomMenuItemViewModel>
{
    public BottomMenuView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.bottom_menu_view;

    protected override int ContainerId => Resource.Id.bottomMenuItemsContainer;

    public IUIThreadCollection<IBottomMenuItemViewModel> Items
    {
        // A direct cast, relying on ItemsSource holding the collection that this property set.
        get => (IUIThreadCollection<IBottomMenuItemViewModel>)ItemsSource;
        set => ItemsSource = value;
    }

    protected override void CreateBindings(BindingDescriptionSet<BottomMenuView, IBottomMenuViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.Items).To(vm => vm.VisibleBottomItems).OneWay();
    }

    protected override void AddItemView(LinearLayout container, IBottomMenuItemViewModel item)
    {
        // The caption is read once, when the button is made, and is not bound afterwards.
        var button = new TextView(Context) { Text = item.Caption };
        button.Click += (_, _) =>
        {
            // The == true comparison treats a null command the same as one that cannot run.
            if (item.Command?.CanExecute() == true)
            {
                item.Command.Execute();
            }
        };
        // Width 0 and weight 1 share the row equally; for example, four items get a quarter each.
        container.AddView(button, new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 1));
    }
}
