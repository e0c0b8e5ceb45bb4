/*
 * Declares a disposable pairing of a title and a command, with change notification for binding.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.CommandViewModel
{
    public interface ICommandViewModel : IDisposable
    {
        event PropertyChangedEventHandler? PropertyChanged;
        string Title { get; }
        IMobileCommand Command { get; }
    }
}
