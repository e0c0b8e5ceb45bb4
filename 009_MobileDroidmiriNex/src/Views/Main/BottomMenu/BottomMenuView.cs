using System.Collections.Specialized;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Core.Binding.BindingContext;
using Mobile.Droid.Infrastructure.Views;
using Mobile.Droid.miriNex.Views.Controls;
using Mobile.ViewModels.Apps.BottomMenu;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.Droid.miriNex.Views.Main.BottomMenu;

/// <summary>
/// The main activity's bottom menu: one button per visible bottom item, showing the item's caption
/// and running its command when tapped. The buttons are rebuilt when the items change.
/// </summary>
[Register("ctrader.BottomMenuView")]
public class BottomMenuView : BindableView<BottomMenuView, IBottomMenuViewModel>
{
    private IUIThreadCollection<IBottomMenuItemViewModel> _items;

    public BottomMenuView(Context context, IAttributeSet attrs) : base(context, attrs)
    {
    }

    protected override int LayoutId => Resource.Layout.bottom_menu_view;

    protected override InflatePriority InflatePriority => InflatePriority.Now;

    private LinearLayout ItemsContainer => FindViewById<LinearLayout>(Resource.Id.bottomMenuItemsContainer);

    public IUIThreadCollection<IBottomMenuItemViewModel> Items
    {
        get => _items;
        set
        {
            if (ReferenceEquals(_items, value))
            {
                return;
            }

            if (_items is not null)
            {
                _items.CollectionChanged -= OnItemsChanged;
            }

            _items = value;

            if (_items is not null)
            {
                _items.CollectionChanged += OnItemsChanged;
            }

            RebuildItems();
        }
    }

    protected override void CreateBindings(BindingDescriptionSet<BottomMenuView, IBottomMenuViewModel> bindingSet)
    {
        base.CreateBindings(bindingSet);
        bindingSet.Bind(this).For(v => v.Items).To(vm => vm.VisibleBottomItems).OneWay();
    }

    private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => RebuildItems();

    private void RebuildItems()
    {
        LinearLayout container = ItemsContainer;
        if (container is null)
        {
            return;
        }

        container.RemoveAllViews();
        if (_items is null)
        {
            return;
        }

        foreach (IBottomMenuItemViewModel item in _items)
        {
            var button = new TextView(Context) { Text = item.Caption };
            button.Click += (_, _) =>
            {
                if (item.Command?.CanExecute() == true)
                {
                    item.Command.Execute();
                }
            };
            container.AddView(button, new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 1));
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && _items is not null)
        {
            _items.CollectionChanged -= OnItemsChanged;
            _items = null;
        }

        base.Dispose(disposing);
    }
}
