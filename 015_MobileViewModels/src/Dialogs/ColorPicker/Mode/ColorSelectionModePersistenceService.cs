/*
 * Keeps the last used color selection mode in a root memento, and the service reads and writes
 * that memento directly, so a change lands in the injected instance at once. The class map
 * registers LastMode for the memento under the key "LastMode" and stores it as the enum's integer
 * value.
 */
using System.Linq.Expressions;
using Core.Container;
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Mode;

[Export(typeof(IColorSelectionModePersistenceService))]
public class ColorSelectionModePersistenceService : IColorSelectionModePersistenceService
{
    private readonly ColorSelectionModePersistenceServiceMemento _memento;

    public ColorSelectionModePersistenceService(ColorSelectionModePersistenceServiceMemento memento)
    {
        _memento = memento;
    }

    public ColorSelectionMode LastMode
    {
        get => _memento.LastMode;
        set => _memento.LastMode = value;
    }
}

public class ColorSelectionModePersistenceServiceMemento : IRootMemento
{
    public ColorSelectionMode LastMode { get; set; }
}

public class ColorSelectionModePersistenceServiceMementoMap : ClassMap<
    ColorSelectionModePersistenceServiceMemento>
{
    public ColorSelectionModePersistenceServiceMementoMap()
    {
        // Stored values are read back by key and integer value, so changing the key string or the
        // enum's numeric values changes what earlier stored data maps to.
        Map<ColorSelectionMode>(
                "LastMode",
                memento => memento.LastMode,
                (memento, mode) => memento.LastMode = mode)
            .UseTypeConverter<EnumToIntConverter<ColorSelectionMode>>();
    }
}
