using System.Threading.Tasks;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Dialogs.ChangePositionConfirmationDialog
{
    /// <summary>
    /// Asks the user to confirm a change of a position (close, double, reverse).
    /// </summary>
    public interface IChangePositionConfirmationDialogService
    {
        /// <summary>
        /// The message format takes the trade side, the size, the symbol name and the position id
        /// ({0} {1} of {2} (PID {3})). True only when the user confirmed.
        /// </summary>
        Task<bool> ShowDialogAsync(IPosition position, string title, string messageFormat);
    }
}
