/*
 * Pairs a display title with a mobile command and ties the command's lifetime to this object, so
 * disposing it also disposes the command.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Container;

namespace Mobile.ViewModels.Commands.CommandViewModel
{
    [Export(InstanceKind.Transient, new Type[] { typeof(ICommandViewModel) })]
    public class CommandViewModel : ICommandViewModel, INotifyPropertyChanged, IDisposable
    {
        public CommandViewModel(string title, IMobileCommand command)
        {
            Title = title;
            Command = command;
        }

        // Title and Command are set only in the constructor, so nothing here raises this event.
        public event PropertyChangedEventHandler? PropertyChanged;

        public string Title { get; }
        public IMobileCommand Command { get; }

        public void Dispose()
        {
            // The command passed to the constructor is disposed here, so it should not be shared
            // with objects that outlive this one.
            Command.Dispose();
        }
    }
}
