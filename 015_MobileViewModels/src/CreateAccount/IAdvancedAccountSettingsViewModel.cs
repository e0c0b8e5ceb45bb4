/*
 * Advanced section of the account creation form, covering leverage choice, account arrangement
 * type and the swap-free flag. Its expandable state is toggled by a command, and it raises
 * ValueChanged and property changes.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.Domain.Account;
using Mobile.ViewModels.Controls.ListOption;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface IAdvancedAccountSettingsViewModel : INotifyPropertyChanged, IDisposable
    {
        event Action? ValueChanged;

        IEnumerable<LeverageViewModel> Leverages { get; }
        /// <summary>
        /// Nullable, so no leverage may be selected even when Leverages has entries.
        /// </summary>
        LeverageViewModel? Leverage { get; set; }
        IEnumerable<IListOptionViewModelWithValue<AccountArrangementType>> AccountArrangements { get; }
        IListOptionViewModelWithValue<AccountArrangementType>? SelectedAccountArrangementType { get; set; }
        bool IsAccountArrangementTypeVisible { get; }

        bool IsSwapFree { get; set; }
        bool IsSwapFreeEnabled { get; }
        
        /// <summary>
        /// IsExpanded has no setter here, so ToggleIsExpandedCommand is the only way this contract
        /// offers to change it.
        /// </summary>
        bool IsExpanded { get; }

        IMobileCommand ToggleIsExpandedCommand { get; }

        IMobileCommand SelectAccountArrangementTypeCommand { get; }        
    }
}
