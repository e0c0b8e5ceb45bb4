using System.Text;

namespace Core.Mapper;

/// <summary>
/// A stored object: member names with their values. A value is null, a bool, a number, a string, a
/// DateTime, a TimeSpan, another DynamicVariantType, a List of values or a Dictionary of values.
/// Reading a missing member gives null.
/// </summary>
public class DynamicVariantType : Dictionary<string, object>, IObjectStorage
{
    public new object this[string name]
    {
        get => TryGetValue(name, out var value) ? value : null;
        set => base[name] = value;
    }

    public object GetData(string name) => this[name];

    public void SetData(string name, object value) => this[name] = value;

    /// <summary>
    /// The objects of a stored list; an absent member or a non-list gives none.
    /// </summary>
    public IEnumerable<DynamicVariantType> GetEnumerableProperty(string name) =>
        this[name] is System.Collections.IEnumerable items and not string
            ? items.OfType<DynamicVariantType>()
            : [];

    public override string ToString()
    {
        var builder = new StringBuilder();
        Append(builder, this);
        return builder.ToString();
    }

    private static void Append(StringBuilder builder, object value)
    {
        switch (value)
        {
            case null:
                builder.Append("null");
                break;
            case string text:
                builder.Append('"').Append(text).Append('"');
                break;
            case DynamicVariantType storage:
                builder.Append('{');
                var first = true;
                foreach (var pair in storage)
                {
                    builder.Append(first ? "" : ", ").Append(pair.Key).Append(": ");
                    Append(builder, pair.Value);
                    first = false;
                }

                builder.Append('}');
                break;
            case System.Collections.IDictionary dictionary:
                builder.Append('{');
                var firstEntry = true;
                foreach (System.Collections.DictionaryEntry entry in dictionary)
                {
                    builder.Append(firstEntry ? "" : ", ").Append(entry.Key).Append(": ");
                    Append(builder, entry.Value);
                    firstEntry = false;
                }

                builder.Append('}');
                break;
            case System.Collections.IEnumerable items:
                builder.Append('[');
                var firstItem = true;
                foreach (var item in items)
                {
                    builder.Append(firstItem ? "" : ", ");
                    Append(builder, item);
                    firstItem = false;
                }

                builder.Append(']');
                break;
            default:
                builder.Append(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                break;
        }
    }
}
