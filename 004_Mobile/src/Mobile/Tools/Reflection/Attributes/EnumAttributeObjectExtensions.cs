using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Mobile.Tools.Reflection.Attributes;

public static class EnumAttributeObjectExtensions
{
    /// <summary>
    /// The members of <paramref name="enumType"/> in declaration order, each with its attributes.
    /// Members marked [Browsable(false)] are meant never to be shown and are left out.
    /// </summary>
    public static IEnumerable<EnumAttributeObject> GetEnumAttributeObjects(this Type enumType)
    {
        if (!enumType.IsEnum)
        {
            throw new ArgumentException($"{enumType.Name} is not an enum type", nameof(enumType));
        }

        return enumType.GetFields(BindingFlags.Public | BindingFlags.Static)
            .OrderBy(field => field.MetadataToken)
            .Select(field => new { Field = field, Attributes = field.GetCustomAttributes(false).OfType<Attribute>().ToArray() })
            .Where(member => !member.Attributes.OfType<BrowsableAttribute>().Any(browsable => !browsable.Browsable))
            .Select(member => new EnumAttributeObject((Enum)member.Field.GetValue(null)!, member.Field.Name, member.Attributes))
            .ToArray();
    }
}
