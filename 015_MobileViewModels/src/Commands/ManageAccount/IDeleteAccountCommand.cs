/*
 * Declares an empty interface over IMobileCommand that adds no members and only gives the command
 * its own distinct type.
 */
using Core.Binding.Core;

namespace Mobile.ViewModels.Commands.ManageAccount;

public interface IDeleteAccountCommand : IMobileCommand
{
}
