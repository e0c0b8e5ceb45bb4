/*
 * Marker for the confirmation variant of reversing a position; it adds no members, so any
 * implementation is simply an IReversePositionCommand.
 */
using System.Threading.Tasks;
using Mobile.Domain.Connection;
using Mobile.Domain.Symbols.SymbolStatus.Factories;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Modification;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Commands.Positions.ReversePosition
{
    public interface IReversePositionConfirmationCommand : IReversePositionCommand
    {
    }
}
