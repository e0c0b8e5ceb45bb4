/*
 * Shows a single-choice list dialog for a view model. OnCreateDialog loads the items and the
 * current index, and taps on items only update a local index. OK writes that index back and runs
 * SubmitCommand, while Cancel, a back-cancel or a touch outside runs CancelCommand. The view model
 * therefore sees no change until OK is pressed.
 */
#nullable enable

using System;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.App;
using Core.Tools.Extensions;
using Google.Android.Material.Dialog;
using Mobile.Droid.miriNex.Views;
using Mobile.ViewModels.Dialogs.SingleChoiceItemsDialog;
using Mobile.LocalizedStrings;
using Core.Binding.BindingContext;
using Mobile.ViewModels.Commands.Async;
using Android.Runtime;
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Dialogs.Base;

namespace Mobile.Droid.miriNex.Infrastructure.Dialogs;

internal class SingleChoiceItemsDialogFragment : BaseDialogFragment<ISingleChoiceItemsDialogViewModel>
{
    /// <summary>
    /// Holds the pending choice. For example, with SelectedItemIndex 1, tapping item 2 then Cancel
    /// leaves the model at 1, while tapping item 2 then OK sets it to 2.
    /// </summary>
    private int _selectedItemIndex;
        
    protected override bool IsTouchOutsideCancelable => true;
        
    public override Dialog OnCreateDialog(Bundle savedInstanceState)
    {
        var adapter = new ArrayAdapter<string>(Activity!, Android.Resource.Layout.SelectDialogSingleChoice);
        if (DataContext != null)
        {
            foreach (string item in DataContext.ItemsToDisplay)
            {
                adapter.Add(item);
            }
                
            // Without a DataContext the list is empty and the index keeps its current value, which
            // is 0 on a new fragment.
            _selectedItemIndex = DataContext.SelectedItemIndex;
        }
            
        EventHandler<DialogClickEventArgs> positiveBtnClick = OnPositiveButtonClicked; 
        EventHandler<DialogClickEventArgs> negativeBtnClick = OnNegativeButtonClicked;
        EventHandler<DialogClickEventArgs> itemSelectedClick = OnItemSelected;
            
        var materialAlertDialogBuilder = new MaterialAlertDialogBuilder(Activity.NotNull("activity"))
            .SetTitle(DataContext?.Title)
            .NotNull("title")
            .SetSingleChoiceItems(adapter, _selectedItemIndex, itemSelectedClick)
            .SetPositiveButton(MobileStrings.OK, positiveBtnClick)
            .SetNegativeButton(MobileStrings.Cancel, negativeBtnClick)
            .SetOnCancelListener(new DialogOnCancelListener(() => DataContext?.CancelCommand.Execute()))
            .Create();
        // Called after Create, so it runs against the built dialog.
        OnLayoutCreated();
        return materialAlertDialogBuilder;
    }

    protected override void CreateBindings(View view, BindingDescriptionSet<BaseDialogFragment<ISingleChoiceItemsDialogViewModel>, ISingleChoiceItemsDialogViewModel> bindingSet)
    {
        base.CreateBindings(view, bindingSet);

        // A touch outside maps to the same CancelCommand as the Cancel button and the cancel
        // listener.
        bindingSet.Bind(this).For(nameof(TouchedOutside)).To<IAsyncMobileRelayCommand>(vm => vm.CancelCommand);
    }

    private void OnItemSelected(object s, DialogClickEventArgs e)
    {
        _selectedItemIndex = e.Which;
    }

    private void OnNegativeButtonClicked(object s, DialogClickEventArgs e)
    {
        DataContext?.CancelCommand.Execute();
    }

    private void OnPositiveButtonClicked(object s, DialogClickEventArgs e)
    {
        if (DataContext == null)
        {
            return;
        }
            
        // The index is written before SubmitCommand runs, so the command reads the user's choice.
        DataContext.SelectedItemIndex = _selectedItemIndex;
        DataContext.SubmitCommand.Execute();
    }
}
