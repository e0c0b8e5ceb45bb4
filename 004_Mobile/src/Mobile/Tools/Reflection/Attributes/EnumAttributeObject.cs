using System;
using System.Collections.Generic;

namespace Mobile.Tools.Reflection.Attributes;

/// <summary>
/// One member of an enum with the attributes declared on it.
/// </summary>
public sealed class EnumAttributeObject
{
    public EnumAttributeObject(Enum value, string name, IReadOnlyList<Attribute> attributes)
    {
        Value = value;
        Name = name;
        Attributes = attributes;
    }

    public Enum Value { get; }

    public string Name { get; }

    public IReadOnlyList<Attribute> Attributes { get; }
}
