
/*
 * Supplies an identifier string for the user's machine.
 */
namespace Core.Tools.Application.Instrumentation;

public interface IUserMachineIdProvider
{
    string Id { get; }
}
