/*
 * Singleton factory that wraps the given command and interval in a new SkipQuickClickCommand on
 * every Create call.
 */
using Core.Binding.Core;
using Core.Container;

namespace Mobile.ViewModels.Commands.SkipQuickClickCommand;

[Export(InstanceKind.Singleton, typeof(ISkipQuickClickCommandFactory))]
public sealed class SkipQuickClickCommandFactory : ISkipQuickClickCommandFactory
{
    public IMobileCommand Create(IMobileCommand command, TimeSpan interval) => new SkipQuickClickCommand(command, interval);
}
