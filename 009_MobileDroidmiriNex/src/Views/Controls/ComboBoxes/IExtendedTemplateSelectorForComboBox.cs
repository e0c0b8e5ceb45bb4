using System;
using Android.Views;
using Mobile.Droid.miriNex.CoreBinding.Views;

namespace Mobile.Droid.miriNex.Views.Controls.ComboBoxes;

/// <summary>
/// Chooses, for each item of a combo box with several row layouts, its view type, its layout and
/// the creator of its row view; it also builds the view of the selected item.
/// </summary>
public interface IExtendedTemplateSelectorForComboBox
{
    int GetItemViewType(object viewModel);

    int GetItemLayoutId(int viewTypeId);

    Func<ILayoutInflaterHolder, object, ViewGroup, int, BaseListItemView> GetViewCreator(int viewType);

    bool IsClickable(object viewModel);

    BaseListItemView CreateSelectedItem(ILayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent);
}
