/*
 * Walks a memento's class map member by member. ToStoredValue turns each value into a storable
 * form and FromStoredValue turns it back, recursing into nested mapped objects, lists and
 * dictionaries. The declared member type guides both directions. Going out, it decides whether a
 * nested object needs a $type entry and which element types stored collections get; coming in, it
 * picks the CLR type to rebuild. A type converter sits between member and storage, so the stored
 * form follows its DestinationType. Reading failures of the caught kinds give null with a warning,
 * while writing an unmapped, non-collection value throws.
 */
using System.Collections;
using System.Globalization;
using Core.Mapper.Configuration;
using Core.Tools.Application.Instrumentation.Log;

namespace Core.Mapper;

/// <summary>
/// Converts mementoes to DynamicVariantType and back through the class maps of the map container.
/// Enums are stored as numbers, nested mapped objects as DynamicVariantType, lists as List of stored
/// values and dictionaries as Dictionary of stored keys and values (mapped objects inside them as
/// IObjectStorage). A nested object whose type differs from the member's declared type also stores
/// its type under "$type". The application says which memento type an identity names.
/// </summary>
public abstract class StorageTranslator : IStorageTranslator
{
    private const string TypeKey = "$type";
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("StorageTranslator");

    private readonly IMapContainer _mapContainer;

    protected StorageTranslator(IMapContainer mapContainer)
    {
        _mapContainer = mapContainer;
    }

    protected abstract Type GetMementoType(string identity);

    public DynamicVariantType TryTranslateToStorage(object memento)
    {
        // A null memento or an unmapped top-level type returns null. Nested values get no such
        // leniency, because ToStoredValue throws for them.
        if (memento == null || !_mapContainer.TryGetMap(memento.GetType(), out var map))
        {
            return null;
        }

        return ToStorage(memento, map);
    }

    public object TryToTranslateToMemento(string identity, DynamicVariantType storage)
    {
        // An identity that GetMementoType cannot resolve to a type gives a null result.
        var type = GetMementoType(identity);
        if (type == null || storage == null || !_mapContainer.TryGetMap(type, out var map))
        {
            return null;
        }

        try
        {
            // Only the listed exception kinds become null. Anything else thrown by a converter,
            // setter or constructor propagates.
            return FromStorage(storage, map);
        }
        catch (Exception exception) when (exception is InvalidCastException or FormatException or OverflowException or ArgumentException)
        {
            Logger.Warn(exception, $"Stored memento '{identity}' does not match {type.Name}");
            return null;
        }
    }

    private DynamicVariantType ToStorage(object instance, IClassMap map)
    {
        var storage = new DynamicVariantType();
        foreach (var member in map.Members)
        {
            var value = member.GetValue(instance);
            if (member.TypeConverter != null)
            {
                // The converter replaces the value before storage, and its DestinationType then
                // serves as the declared type for nesting and $type decisions.
                value = member.TypeConverter.Convert(value);
            }

            storage[member.Name] = ToStoredValue(value, member.TypeConverter?.DestinationType ?? member.ValueType);
        }

        return storage;
    }

    private object FromStorage(DynamicVariantType storage, IClassMap map)
    {
        // Members absent from storage are skipped, so storage that lacks some members still loads.
        var instance = map.CreateInstance();
        foreach (var member in map.Members)
        {
            if (!storage.ContainsKey(member.Name))
            {
                // An absent member keeps the value the memento's constructor gave it.
                continue;
            }

            var stored = storage[member.Name];
            object value;
            if (member.TypeConverter != null)
            {
                // The stored value is first read as the converter's DestinationType and only then
                // passed to ConvertBack, reversing the order used in ToStorage.
                value = member.TypeConverter.ConvertBack(FromStoredValue(stored, member.TypeConverter.DestinationType));
            }
            else
            {
                value = FromStoredValue(stored, member.ValueType);
            }

            member.SetValue(instance, value);
        }

        return instance;
    }

    private object ToStoredValue(object value, Type declaredType)
    {
        // Enums become int whatever their underlying type, and a DynamicVariantType passes through
        // unchanged.
        switch (value)
        {
            case null:
                return null;
            case Enum enumValue:
                return Convert.ToInt32(enumValue, CultureInfo.InvariantCulture);
            case DynamicVariantType:
                return value;
        }

        var type = value.GetType();
        if (IsPrimitive(type))
        {
            return value;
        }

        // Mapped types are checked before IDictionary and IEnumerable, so a mapped class that also
        // implements a collection interface is stored member by member.
        if (_mapContainer.TryGetMap(type, out var map))
        {
            var storage = ToStorage(value, map);
            // $type is added only when the runtime type differs from the declared one. A Circle
            // held in a Shape member gets "Ns.Circle, Ns", and a null declaredType never adds it.
            if (declaredType != null && type != declaredType)
            {
                storage[TypeKey] = $"{type.FullName}, {type.Assembly.GetName().Name}";
            }

            return storage;
        }

        if (value is IDictionary dictionary)
        {
            // Element types come from the dictionary's generic arguments, not from its entries.
            // StoredTypeOf then maps them: Dictionary<Color, Shape>, with Color an enum and Shape
            // mapped, becomes Dictionary<int, IObjectStorage>.
            var (keyType, valueType) = GetDictionaryTypes(type);
            var storedKeyType = StoredTypeOf(keyType);
            var storedValueType = StoredTypeOf(valueType);
            var result = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(storedKeyType, storedValueType));
            foreach (DictionaryEntry entry in dictionary)
            {
                result[ToStoredValue(entry.Key, keyType)] = ToStoredValue(entry.Value, valueType);
            }

            return result;
        }

        if (value is IEnumerable items)
        {
            // An array or IEnumerable<T> gives T, and an untyped enumerable gives object.
            var itemType = GetItemType(type);
            var result = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(StoredTypeOf(itemType)));
            foreach (var item in items)
            {
                result.Add(ToStoredValue(item, itemType));
            }

            return result;
        }

        throw new InvalidOperationException($"{type.FullName} has no class map and cannot be stored");
    }

    private object FromStoredValue(object stored, Type targetType)
    {
        // Nullable<T> is unwrapped only after the null check, so a null yields null for int? and 0
        // for int.
        var underlying = Nullable.GetUnderlyingType(targetType);
        if (stored == null)
        {
            return targetType.IsValueType && underlying == null ? Activator.CreateInstance(targetType) : null;
        }

        targetType = underlying ?? targetType;
        // A value already of the target type is returned as is. Storages and non-string
        // collections are the exception: they are always rebuilt so that nested items are
        // converted too.
        if (targetType.IsInstanceOfType(stored) && stored is not DynamicVariantType && !(stored is IEnumerable && stored is not string))
        {
            return stored;
        }

        if (targetType.IsEnum)
        {
            // Going through long accepts any stored integer width, so a stored int 2 becomes the
            // enum value 2.
            return Enum.ToObject(targetType, Convert.ToInt64(stored, CultureInfo.InvariantCulture));
        }

        if (IsPrimitive(targetType))
        {
            // A long of ticks is rebuilt directly, because Convert.ChangeType cannot turn a long
            // into a TimeSpan. Other mismatches go through ChangeType, and long to int may throw
            // OverflowException.
            return targetType == typeof(TimeSpan) && stored is long ticks
                ? TimeSpan.FromTicks(ticks)
                : Convert.ChangeType(stored, targetType, CultureInfo.InvariantCulture);
        }

        if (stored is DynamicVariantType storage)
        {
            // Targets of object, IObjectStorage or DynamicVariantType keep the raw storage without
            // consulting any map.
            if (targetType == typeof(DynamicVariantType) || targetType == typeof(IObjectStorage) || targetType == typeof(object))
            {
                return storage;
            }

            // A $type that Type.GetType cannot resolve falls back to the declared type instead of
            // failing.
            var concreteType = storage[TypeKey] is string typeName ? Type.GetType(typeName) ?? targetType : targetType;
            return _mapContainer.TryGetMap(concreteType, out var map)
                ? FromStorage(storage, map)
                : throw new InvalidCastException($"{concreteType.FullName} has no class map");
        }

        if (stored is IDictionary storedDictionary)
        {
            var (keyType, valueType) = GetDictionaryTypes(targetType);
            // An interface or abstract target such as IReadOnlyDictionary<K, V> gets a
            // Dictionary<K, V>. A concrete target is created with its parameterless constructor.
            var dictionaryType = targetType.IsInterface || targetType.IsAbstract
                ? typeof(Dictionary<,>).MakeGenericType(keyType, valueType)
                : targetType;
            var result = (IDictionary)Activator.CreateInstance(dictionaryType);
            foreach (DictionaryEntry entry in storedDictionary)
            {
                result[FromStoredValue(entry.Key, keyType)] = FromStoredValue(entry.Value, valueType);
            }

            return result;
        }

        if (stored is IEnumerable storedItems and not string)
        {
            var itemType = GetItemType(targetType);
            // Items are collected into a List<T> first. It is then copied to an array, returned
            // directly if the target accepts a List<T> such as IList<T>, or passed to the target's
            // constructor.
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
            foreach (var item in storedItems)
            {
                list.Add(FromStoredValue(item, itemType));
            }

            if (targetType.IsArray)
            {
                var array = Array.CreateInstance(itemType, list.Count);
                list.CopyTo(array, 0);
                return array;
            }

            if (targetType.IsInstanceOfType(list))
            {
                return list;
            }

            // Other collections (e.g. HashSet, ObservableCollection) are filled through their
            // constructor taking the items.
            return Activator.CreateInstance(targetType, list);
        }

        throw new InvalidCastException($"Stored {stored.GetType().Name} cannot be read as {targetType.Name}");
    }

    private Type StoredTypeOf(Type type)
    {
        // Mirrors ToStoredValue's rules at the type level so stored collections get matching
        // element types. int? stays int?, an enum or nullable enum becomes int or int?, a mapped
        // type becomes IObjectStorage, and anything else becomes object.
        var underlying = Nullable.GetUnderlyingType(type);
        if (underlying != null)
        {
            return underlying.IsEnum ? typeof(int?) : type;
        }

        if (type.IsEnum)
        {
            return typeof(int);
        }

        if (IsPrimitive(type))
        {
            return type;
        }

        return _mapContainer.TryGetMap(type, out _) || type == typeof(DynamicVariantType) || type == typeof(IObjectStorage)
            ? typeof(IObjectStorage)
            : typeof(object);
    }

    /// <summary>
    /// Guid counts as primitive here, so ToStoredValue keeps it unchanged.
    /// </summary>
    private static bool IsPrimitive(Type type) =>
        type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) ||
        type == typeof(Guid);

    private static (Type Key, Type Value) GetDictionaryTypes(Type type)
    {
        var dictionaryInterface = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDictionary<,>)
            ? type
            : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>));
        // IReadOnlyDictionary<K, V> does not implement IDictionary<K, V>, so a declared read-only
        // dictionary is recognized here. Any other type without IDictionary<,> falls back to
        // object keys and values.
        if (dictionaryInterface == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IReadOnlyDictionary<,>))
        {
            dictionaryInterface = type;
        }

        return dictionaryInterface == null
            ? (typeof(object), typeof(object))
            : (dictionaryInterface.GetGenericArguments()[0], dictionaryInterface.GetGenericArguments()[1]);
    }

    private static Type GetItemType(Type type)
    {
        if (type.IsArray)
        {
            return type.GetElementType();
        }

        var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
            ? type
            : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
        // A type with no IEnumerable<T> yields object, so its items are rebuilt in a List<object>.
        return enumerable?.GetGenericArguments()[0] ?? typeof(object);
    }
}
