/*
 * Mapper configuration for CustomColorsPaletteServiceMemento that handles its Colors list as a
 * collection.
 */
using System.Collections.Generic;
using Core.Binding.Extensions;
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

public class CustomColorsPaletteServiceMementoMap : ClassMap<CustomColorsPaletteServiceMemento>
{
    public CustomColorsPaletteServiceMementoMap()
    {
        // The setter replaces the memento's whole Colors list instead of adding items to the
        // existing one.
        MapAsCollection(Setter<List<ColorMemento>>(nameof(CustomColorsPaletteServiceMemento.Colors),
            memento => memento.Colors,
            (memento, list) => memento.Colors = list));
    }
}
