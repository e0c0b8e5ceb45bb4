using System.Threading.Tasks;
using Mobile.Domain.Drawings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Dialogs.SelectDrawingTypeDialog;

/// <summary>
/// Lets the user pick the type of a new drawing; a cancelled dialog gives an unsuccessful result.
/// </summary>
public interface ISelectDrawingTypeDialogService
{
    Task<DialogResult<DrawingType>> Show();
}
