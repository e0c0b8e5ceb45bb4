/*
 * Declares a close-position confirmation type with no members and no base interface.
 */
using System.Threading.Tasks;

namespace Mobile.ViewModels.Commands.Positions.ClosePosition
{
    public interface IClosePositionConfirmationCommand
    {
    }
}
