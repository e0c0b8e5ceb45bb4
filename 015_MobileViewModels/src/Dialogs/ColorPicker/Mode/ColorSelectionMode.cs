namespace Mobile.ViewModels.Dialogs.ColorPicker.Mode;

/// <summary>
/// The picker the user used last. Stored as a number by ColorSelectionModePersistenceServiceMementoMap,
/// so the values must not be renumbered.
/// </summary>
public enum ColorSelectionMode
{
    Standard = 0,
    Custom = 1
}
