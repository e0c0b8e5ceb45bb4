using System.Reflection;

namespace Core.Binding.Bindings;

/// <summary>
/// One step of a source path: a property or field read from the object of the previous step, or an
/// indexer read with fixed arguments.
/// </summary>
internal sealed class SourcePathStep
{
    private readonly PropertyInfo _property;
    private readonly FieldInfo _field;
    private readonly object[] _indexArguments;

    private SourcePathStep(string name, PropertyInfo property, FieldInfo field, object[] indexArguments)
    {
        Name = name;
        _property = property;
        _field = field;
        _indexArguments = indexArguments;
    }

    /// <summary>
    /// The name PropertyChanged reports for this step ("Item[]" style names for indexers).
    /// </summary>
    public string Name { get; }

    public bool IsIndexer => _indexArguments != null;

    public Type ValueType => _property?.PropertyType ?? _field.FieldType;

    public bool CanWrite => _property?.CanWrite ?? !_field.IsInitOnly;

    public static SourcePathStep ForProperty(PropertyInfo property) => new(property.Name, property, null, null);

    public static SourcePathStep ForField(FieldInfo field) => new(field.Name, null, field, null);

    public static SourcePathStep ForIndexer(PropertyInfo indexer, object[] arguments) => new(indexer.Name, indexer, null, arguments);

    public bool IsRaisedBy(string propertyName)
    {
        if (string.IsNullOrEmpty(propertyName))
            return true;

        if (IsIndexer)
            return propertyName == Name || propertyName.StartsWith(Name + "[", StringComparison.Ordinal);

        return propertyName == Name;
    }

    public object GetValue(object owner)
    {
        if (_field != null)
            return _field.GetValue(owner);

        return _property.GetValue(owner, _indexArguments);
    }

    public void SetValue(object owner, object value)
    {
        if (_field != null)
        {
            _field.SetValue(owner, value);
            return;
        }

        _property.SetValue(owner, value, _indexArguments);
    }
}
