/*
 * Registers each TextDrawingDefaultsMemento property with a string key, a getter and a setter so
 * the mapper can read and write it. The integer properties use Map, and the three ColorMemento
 * properties use MapAsReference.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Drawings.Text;

public class TextDrawingDefaultsMementoMap : ClassMap<TextDrawingDefaultsMemento>
{
    public TextDrawingDefaultsMementoMap()
    {
        // Each key string is spelled like its property name. Renaming a property leaves the key
        // unchanged unless the string is edited as well.
        Map("TextSize",
            m => m.TextSize,
            (m, value) => m.TextSize = value);
        MapAsReference("BorderColor",
            m => m.BorderColor,
            (m, value) => m.BorderColor = value);
        Map("BorderColorOpacityPercent",
            m => m.BorderColorOpacityPercent,
            (m, value) => m.BorderColorOpacityPercent = value);
        Map("TextColorOpacityPercent",
            m => m.TextColorOpacityPercent,
            (m, value) => m.TextColorOpacityPercent = value);
        Map("BackgroundColorOpacityPercent",
            m => m.BackgroundColorOpacityPercent,
            (m, value) => m.BackgroundColorOpacityPercent = value);
        MapAsReference("TextColor",
            m => m.TextColor,
            (m, value) => m.TextColor = value);
        MapAsReference("BackgroundColor",
            m => m.BackgroundColor,
            (m, value) => m.BackgroundColor = value);
    }
}
