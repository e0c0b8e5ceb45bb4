using Core.Container;
using Mobile.Domain.Drawings;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Services.Dialogs;

namespace Mobile.ViewModels.Dialogs.SelectDrawingTypeDialog;

/// <summary>
/// Asks which drawing to add: a single-choice list of the drawing types a user places on a chart (the pencils, which
/// come from freehand input, are not offered).
/// </summary>
[Export(InstanceKind.Singleton, typeof(ISelectDrawingTypeDialogService))]
public sealed class SelectDrawingTypeDialogService : ISelectDrawingTypeDialogService
{
    private static readonly IReadOnlyList<DrawingType> _drawingTypes = Enum.GetValues<DrawingType>()
        .Where(t => t is not (DrawingType.PencilWeb or DrawingType.PencilDesktop))
        .ToArray();

    private readonly IDialogService _dialogService;

    public SelectDrawingTypeDialogService(IDialogService dialogService)
    {
        _dialogService = dialogService;
    }

    public Task<DialogResult<DrawingType>> Show() =>
        _dialogService.ShowSingleChoiceItemsDialogAsync(MobileStrings.AddDrawing, _drawingTypes, _drawingTypes[0], t => t.ToString(), "SelectDrawingType");
}
