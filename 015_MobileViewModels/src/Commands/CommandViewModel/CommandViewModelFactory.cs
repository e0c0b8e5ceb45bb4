/*
 * Builds a CommandViewModel that pairs a display title with a mobile command; each call returns a
 * new instance.
 */
using Core.Binding.Core;
using Core.Container;

namespace Mobile.ViewModels.Commands.CommandViewModel;

[Export(InstanceKind.SingleInstancePerTopLevelResolve, typeof(ICommandViewModelFactory))]
public class CommandViewModelFactory : ICommandViewModelFactory
{
    public ICommandViewModel Create(string title, IMobileCommand command)
    {
        return new CommandViewModel(title, command);
    }
}
