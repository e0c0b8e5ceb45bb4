/*
 * Hyperlink with a title and a command that follows it.
 */
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Controls.Hyperlink;

public interface IHyperlinkViewModel : INotifyPropertyChanged, IDisposable
{
    string Title { get; }
    IMobileCommand Command { get; }
}
