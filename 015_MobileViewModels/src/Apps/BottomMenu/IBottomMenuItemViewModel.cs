/*
 * Base bottom menu entry: a caption and the command it runs; disposable.
 */
using System;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Apps.BottomMenu;

public interface IBottomMenuItemViewModel : IViewModel, IDisposable
{
    string Caption { get; }

    IMobileCommand Command { get; }
}
