/*
 * Holds the last colour selection mode as a property that can be read and written.
 */
using System.Linq.Expressions;
using Core.Container;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Mode;

public interface IColorSelectionModePersistenceService
{
    ColorSelectionMode LastMode { get; set; }
}
