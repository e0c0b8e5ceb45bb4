/*
 * Serializes a dictionary of named DynamicVariantType values into one JSON object per file and
 * reads it back. WriteValue and ReadValue recurse through the tagged format in step with each
 * other. Saving builds the whole document in memory before taking the write lock, so serialization
 * errors surface before any file is touched. A missing file loads as empty. An IOException while
 * reading, or a parse failure of the caught kinds, also loads as empty and logs a warning.
 * TypesByName links tag strings to CLR types in both directions: through NameOf when writing and
 * TypeOf when reading.
 */
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;

namespace Core.Mapper.Storage;

/// <summary>
/// Keeps stored objects as UTF-8 JSON files that record each value's type, so a value reads back
/// as the type it was written with: a string or bool as itself, a number as {"int"|"long"|"double"|
/// "decimal": n}, a date as {"date": "o"}, a duration as {"ticks": n}, an object as {"object": {...}},
/// a list as {"list": itemType, "items": [...]}, a dictionary as {"dictionary": [keyType, valueType],
/// "entries": [[k, v], ...]}. Writes go to a temporary file first, then replace the file.
/// </summary>
[Export(typeof(IFileStorage), InstanceKind.Singleton)]
public class JsonFileStorage : IFileStorage
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger("JsonFileStorage");

    /// <summary>
    /// TypeOf looks entries up by tag, and NameOf scans for the first entry with a matching type.
    /// The nullable tags such as "int?" let a List&lt;int?&gt; read back as List&lt;int?&gt; rather
    /// than List&lt;int&gt;.
    /// </summary>
    private static readonly Dictionary<string, Type> TypesByName = new()
    {
        ["bool"] = typeof(bool), ["int"] = typeof(int), ["long"] = typeof(long), ["double"] = typeof(double),
        ["decimal"] = typeof(decimal), ["string"] = typeof(string), ["date"] = typeof(DateTime), ["ticks"] = typeof(TimeSpan),
        ["object"] = typeof(IObjectStorage), ["storage"] = typeof(DynamicVariantType), ["any"] = typeof(object),
        ["int?"] = typeof(int?), ["long?"] = typeof(long?), ["double?"] = typeof(double?), ["decimal?"] = typeof(decimal?),
        ["bool?"] = typeof(bool?), ["date?"] = typeof(DateTime?), ["ticks?"] = typeof(TimeSpan?),
    };

    /// <summary>
    /// One instance-wide lock, so saves to different paths also wait for each other. Reads and
    /// Remove do not take it.
    /// </summary>
    private readonly SemaphoreSlim _writeLock = new(1, 1);

    public FileStorageContent LoadStorageFrom(string path)
    {
        var storage = new Dictionary<string, DynamicVariantType>();
        // A missing or unreadable file is treated like an empty one, not as an error.
        if (!TryLoadStorageAsRawJson(path, out var json))
        {
            return new FileStorageContent(storage);
        }

        try
        {
            using var document = JsonDocument.Parse(json);
            // The root must be a JSON object. Otherwise EnumerateObject throws
            // InvalidOperationException, which is caught below.
            foreach (var property in document.RootElement.EnumerateObject())
            {
                // Top-level values that do not read back as DynamicVariantType, such as a bare
                // string or a tagged number, are dropped without a warning.
                if (ReadValue(property.Value) is DynamicVariantType value)
                {
                    storage[property.Name] = value;
                }
            }
        }
        catch (Exception exception) when (exception is JsonException or FormatException or InvalidOperationException or KeyNotFoundException)
        {
            Logger.Warn(exception, $"Stored file cannot be read: {path}");
            // Clearing discards entries read before the failure, so the result is all or nothing.
            storage.Clear();
        }

        return new FileStorageContent(storage);
    }

    public bool TryLoadStorageAsRawJson(string path, out string rawJson)
    {
        rawJson = null;
        try
        {
            if (!File.Exists(path))
            {
                return false;
            }

            // Only IOException becomes false. Other exceptions from the read, such as
            // UnauthorizedAccessException, propagate to the caller.
            rawJson = File.ReadAllText(path, Encoding.UTF8);
            return true;
        }
        catch (IOException exception)
        {
            Logger.Warn(exception, $"Stored file cannot be read: {path}");
            return false;
        }
    }

    public async Task SaveStorageToFile(string path, Dictionary<string, DynamicVariantType> storage)
    {
        byte[] bytes;
        using (var stream = new MemoryStream())
        {
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                // Each top-level entry goes through WriteValue, so a DynamicVariantType becomes
                // {"object": {...}}, the shape LoadStorageFrom keeps.
                foreach (var pair in storage)
                {
                    writer.WritePropertyName(pair.Key);
                    WriteValue(writer, pair.Value);
                }

                writer.WriteEndObject();
            }

            // Disposing the writer above flushes it, so ToArray sees the complete JSON.
            bytes = stream.ToArray();
        }

        await _writeLock.WaitAsync().ConfigureAwait(false);
        try
        {
            var directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory))
            {
                // CreateDirectory does nothing when the directory exists. An empty directory name
                // means a bare file name relative to the current directory.
                Directory.CreateDirectory(directory);
            }

            // The new content is written completely to path.tmp before the move replaces path. A
            // failed write leaves the old file in place and at most a stale .tmp, which the next
            // save overwrites.
            var temporaryPath = path + ".tmp";
            await File.WriteAllBytesAsync(temporaryPath, bytes).ConfigureAwait(false);
            File.Move(temporaryPath, path, overwrite: true);
        }
        finally
        {
            _writeLock.Release();
        }
    }

    public void Remove(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    /// <summary>
    /// Deletes path + ".bin" through Remove, doing nothing if it is absent.
    /// </summary>
    public void RemoveBinaryIfExists(string path) => Remove(path + ".bin");

    private static void WriteValue(Utf8JsonWriter writer, object value)
    {
        // Case order matters. string must come before IEnumerable, because a string is
        // IEnumerable<char>. IDictionary must come before IEnumerable. DynamicVariantType comes
        // before both so it gets the object tag.
        switch (value)
        {
            case null:
                writer.WriteNullValue();
                return;
            case bool flag:
                writer.WriteBooleanValue(flag);
                return;
            case string text:
                writer.WriteStringValue(text);
                return;
            // Small integer types widen to int under one tag, so they read back as int: a byte 7
            // returns as int 7.
            case int or short or byte or sbyte or ushort:
                WriteTagged(writer, "int", () => writer.WriteNumberValue(Convert.ToInt32(value, CultureInfo.InvariantCulture)));
                return;
            // uint and ulong share the long tag and read back as long.
            case long or uint or ulong:
                WriteTagged(writer, "long", () => writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture)));
                return;
            // A float widens to double and reads back as double.
            case double or float:
                WriteTagged(writer, "double", () => writer.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture)));
                return;
            case decimal number:
                // Written as an invariant-culture string so the exact digits and scale survive
                // decimal.Parse: 1.50m reads back as 1.50.
                WriteTagged(writer, "decimal", () => writer.WriteStringValue(number.ToString(CultureInfo.InvariantCulture)));
                return;
            case DateTime date:
                // Round-trip format "o" keeps DateTime.Kind and full tick precision, and ReadValue
                // parses it with RoundtripKind.
                WriteTagged(writer, "date", () => writer.WriteStringValue(date.ToString("o", CultureInfo.InvariantCulture)));
                return;
            case TimeSpan duration:
                // Stored as a tick count: 1.5 seconds is written as 15000000.
                WriteTagged(writer, "ticks", () => writer.WriteNumberValue(duration.Ticks));
                return;
            case Enum enumValue:
                // Enums lose their type: they are written under the int tag and read back as int.
                WriteTagged(writer, "int", () => writer.WriteNumberValue(Convert.ToInt32(enumValue, CultureInfo.InvariantCulture)));
                return;
            case DynamicVariantType storage:
                // Each entry recurses, so nested storages produce nested {"object": {...}}
                // wrappers.
                WriteTagged(writer, "object", () =>
                {
                    writer.WriteStartObject();
                    foreach (var pair in storage)
                    {
                        writer.WritePropertyName(pair.Key);
                        WriteValue(writer, pair.Value);
                    }

                    writer.WriteEndObject();
                });
                return;
            case IDictionary dictionary:
                // Key and value tags come from the IDictionary<,> that the runtime type
                // implements. A non-generic dictionary has no arguments, so both tags become
                // "any".
                var arguments = GetGenericArguments(dictionary.GetType(), typeof(IDictionary<,>));
                writer.WriteStartObject();
                writer.WritePropertyName("dictionary");
                writer.WriteStartArray();
                writer.WriteStringValue(NameOf(arguments?[0]));
                writer.WriteStringValue(NameOf(arguments?[1]));
                writer.WriteEndArray();
                writer.WritePropertyName("entries");
                writer.WriteStartArray();
                // Entries are written as [key, value] arrays rather than JSON properties, so keys
                // keep their own type instead of becoming strings.
                foreach (DictionaryEntry entry in dictionary)
                {
                    writer.WriteStartArray();
                    WriteValue(writer, entry.Key);
                    WriteValue(writer, entry.Value);
                    writer.WriteEndArray();
                }

                writer.WriteEndArray();
                writer.WriteEndObject();
                return;
            case IEnumerable items:
                // The item tag names T from IEnumerable<T>: a List<int> writes "list": "int". A
                // float list writes "any" and reads back as List<object> holding doubles.
                var itemArguments = GetGenericArguments(items.GetType(), typeof(IEnumerable<>));
                writer.WriteStartObject();
                writer.WriteString("list", NameOf(itemArguments?[0]));
                writer.WritePropertyName("items");
                writer.WriteStartArray();
                foreach (var item in items)
                {
                    WriteValue(writer, item);
                }

                writer.WriteEndArray();
                writer.WriteEndObject();
                return;
            default:
                // Throwing here aborts SaveStorageToFile before the lock is taken, so the file on
                // disk is left untouched.
                throw new InvalidOperationException($"A {value.GetType().FullName} cannot be stored");
        }
    }

    private static void WriteTagged(Utf8JsonWriter writer, string tag, Action writeValue)
    {
        writer.WriteStartObject();
        writer.WritePropertyName(tag);
        writeValue();
        writer.WriteEndObject();
    }

    private static object ReadValue(JsonElement element)
    {
        // Only strings and booleans are written untagged. A bare JSON number or array is not
        // something WriteValue produces, so it is rejected with FormatException.
        switch (element.ValueKind)
        {
            case JsonValueKind.Null:
            case JsonValueKind.Undefined:
                return null;
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Object:
                break;
            default:
                throw new FormatException($"Unexpected {element.ValueKind} in a stored file");
        }

        // The first property is the tag, and list and dictionary then read their second property
        // by name. An empty object makes First throw InvalidOperationException.
        var property = element.EnumerateObject().First();
        switch (property.Name)
        {
            case "int":
                // GetInt32 throws FormatException when the number does not fit in an int.
                return property.Value.GetInt32();
            case "long":
                return property.Value.GetInt64();
            case "double":
                return property.Value.GetDouble();
            case "decimal":
                return decimal.Parse(property.Value.GetString(), CultureInfo.InvariantCulture);
            case "date":
                return DateTime.Parse(property.Value.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            case "ticks":
                return TimeSpan.FromTicks(property.Value.GetInt64());
            case "object":
                var storage = new DynamicVariantType();
                foreach (var member in property.Value.EnumerateObject())
                {
                    storage[member.Name] = ReadValue(member.Value);
                }

                return storage;
            case "list":
                // TypeOf resolves the item tag, so "int" gives List<int> and an unknown tag gives
                // List<object>. IList.Add throws ArgumentException for an item of another type.
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(TypeOf(property.Value.GetString())));
                foreach (var item in element.GetProperty("items").EnumerateArray())
                {
                    list.Add(ReadValue(item));
                }

                return list;
            case "dictionary":
                // The first two tags pick Dictionary<K, V>. Each entry is a [key, value] pair read
                // recursively, and a repeated key overwrites the earlier value.
                var types = property.Value.EnumerateArray().Select(t => TypeOf(t.GetString())).ToArray();
                var dictionary = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(types[0], types[1]));
                foreach (var entry in element.GetProperty("entries").EnumerateArray())
                {
                    var pair = entry.EnumerateArray().ToArray();
                    dictionary[ReadValue(pair[0])] = ReadValue(pair[1]);
                }

                return dictionary;
            default:
                throw new FormatException($"Unknown value tag '{property.Name}' in a stored file");
        }
    }

    private static Type[] GetGenericArguments(Type type, Type genericInterface)
    {
        // Checks whether the type itself is the interface first, then takes the first matching
        // interface that GetInterfaces lists.
        var found = type.IsGenericType && type.GetGenericTypeDefinition() == genericInterface
            ? type
            : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == genericInterface);
        return found?.GetGenericArguments();
    }

    private static string NameOf(Type type)
    {
        if (type == null)
        {
            return "any";
        }

        // Enum types map to "int", matching how WriteValue writes enum values.
        if (type.IsEnum)
        {
            return "int";
        }

        foreach (var pair in TypesByName)
        {
            if (pair.Value == type)
            {
                return pair.Key;
            }
        }

        // Other IObjectStorage implementations share the "object" tag. Everything else, including
        // float and Guid, becomes "any".
        return typeof(IObjectStorage).IsAssignableFrom(type) ? "object" : "any";
    }

    /// <summary>
    /// A null or unknown tag falls back to object, so an unrecognized type name never stops a read.
    /// </summary>
    private static Type TypeOf(string name) => TypesByName.TryGetValue(name ?? "any", out var type) ? type : typeof(object);
}
