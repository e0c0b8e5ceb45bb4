/*
 * Declares the factory that pairs a title with a command in a command view model.
 */
using Core.Binding.Core;
using Core.Container;

namespace Mobile.ViewModels.Commands.CommandViewModel;

public interface ICommandViewModelFactory
{
    ICommandViewModel Create(string title, IMobileCommand command);
}
