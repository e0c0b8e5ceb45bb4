using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.SkipQuickClickCommand;

public interface ISkipQuickClickCommandFactory
{
    /// <summary>
    /// Wraps the command so that a second click within the interval after an execution is ignored.
    /// </summary>
    IMobileCommand Create(IMobileCommand command, TimeSpan interval);
}
