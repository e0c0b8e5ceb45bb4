using System;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.Menu.Items
{
    /// <summary>
    /// One entry of the side menu. IsVisibleChanged lets the menu list add or drop the entry.
    /// </summary>
    public interface IMenuItemViewModelBase : INotifyPropertyChanged, IDisposable
    {
        bool IsVisible { get; }
        bool IsValidTopMostItem { get; }
        string Title { get; }
        MenuIconType? MenuIconType { get; }
        MenuAdditionalIconType? MenuAdditionalIconType { get; }
        IMobileCommand Command { get; }
        bool HasAccent { get; }
        bool IsDangerousAction { get; }

        event Action IsVisibleChanged;
    }
}
