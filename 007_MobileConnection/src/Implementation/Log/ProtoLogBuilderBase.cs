/*
 * Builds log text for proto objects as a chain of name=value; pairs written into one
 * StringBuilder, and each call returns this for chaining. Nested loggable objects are rendered by
 * a new builder from CreateLoggerFor and inlined as text. A list is shortened to first ... last
 * unless it is small, ShowAll is set, or test tools and full logging are both on. Values written
 * through SecureProperty are masked unless development features are shown.
 */
using System.Text;
using Core.Protobuf.Common;
using Core.Tools.Application.Configuration;
using Core.Tools.Time;
using Mobile.Connection.Extensions;

namespace Mobile.Connection.Implementation.Log;

public abstract class ProtoLogBuilderBase : IProtoLogBuilder
{
    private readonly StringBuilder _builder;
    private readonly IShowDevelopmentFeatures _showDevelopmentFeatures;
    private readonly IVerboseLoggingProvider _verboseLoggingProvider;

    protected ProtoLogBuilderBase(IShowDevelopmentFeatures showDevelopmentFeatures, IVerboseLoggingProvider verboseLoggingProvider)
    {
        _showDevelopmentFeatures = showDevelopmentFeatures;
        _verboseLoggingProvider = verboseLoggingProvider;
        _builder = new StringBuilder();
    }

    /// <summary>
    /// A null list is logged as "null". Otherwise CanLogFull decides between the full list and the
    /// first ... last form.
    /// </summary>
    public IProtoLogBuilder ListProperty<T>(IList<T> values, string name, ListPropertyOptions options = ListPropertyOptions.Default)
    {
        var showOnlyIfDevelopmentEnabled = options.HasBitFlag(ListPropertyOptions.ShowOnlyIfDevelopmentEnabled);

        if (values == null)
        {
            return StringProperty("null", name);
        }

        var count = values.Count;

        if (!CanLogFull(options, count))
        {
            return LogFirstAndLast(values, name, count, showOnlyIfDevelopmentEnabled);
        }

        return LogAll(values, name, count, showOnlyIfDevelopmentEnabled);
    }

    /// <summary>
    /// Logs only the size, under the name with " (count)" appended.
    /// </summary>
    public IProtoLogBuilder Count<T>(IList<T> values, string name)
    {
        if (values == null)
        {
            return StringProperty("null", name);
        }

        var count = values.Count;

        return Property(count, name + " (count)");
    }

    /// <summary>
    /// Unspecified values are written as the {Unspecified} placeholder instead of their value.
    /// </summary>
    public IProtoLogBuilder Property<T>(T value, bool isSpecified, string name)
    {
        if (isSpecified)
        {
            Property(value, name);
        }
        else
        {
            Property("{Unspecified}", name);
        }

        return this;
    }

    public IProtoLogBuilder TimestampProperty(long timestamp, bool isSpecified, string name)
    {
        if (isSpecified)
        {
            TimestampProperty(timestamp, name);
        }
        else
        {
            Property("{Unspecified}", name);
        }

        return this;
    }

    public IProtoLogBuilder TimestampInMinutesProperty(long timestamp, bool isSpecified, string name)
    {
        if (isSpecified)
        {
            TimestampInMinutesProperty(timestamp, name);
        }
        else
        {
            Property("{Unspecified}", name);
        }

        return this;
    }

    public IProtoLogBuilder TimestampProperty(ulong timestamp, bool isSpecified, string name)
    {
        if (isSpecified)
        {
            TimestampProperty(timestamp, name);
        }
        else
        {
            Property("{Unspecified}", name);
        }

        return this;
    }

    /// <summary>
    /// The value is in milliseconds and is written as the raw number followed by its formatted
    /// date.
    /// </summary>
    public IProtoLogBuilder TimestampProperty(ulong timestamp, string name)
    {
        Property($"{timestamp} ({timestamp.GetDateTimeFromMilliseconds():yyyy-MM-dd'T'HH:mm:ss.fffK})", name);
        return this;
    }

    public virtual IProtoLogBuilder TimestampProperty(long timestamp, string name)
    {
        Property($"{timestamp} ({timestamp.GetDateTimeFromMilliseconds():yyyy-MM-dd'T'HH:mm:ss.fffK})", name);
        return this;
    }

    /// <summary>
    /// Same as TimestampProperty, but the raw value counts minutes.
    /// </summary>
    public virtual IProtoLogBuilder TimestampInMinutesProperty(long timestamp, string name)
    {
        Property($"{timestamp} ({timestamp.GetDateTimeFromMinutes():yyyy-MM-dd'T'HH:mm:ss.fffK})", name);
        return this;
    }

    /// <summary>
    /// Writes name=value; with no escaping. AsString decides how the value is rendered.
    /// </summary>
    public virtual IProtoLogBuilder Property<T>(T value, string name)
    {
        AppendString(name);
        AppendString("=");

        AppendValue(AsString(value));
        AppendString(";");

        return this;
    }

    /// <summary>
    /// The SecureProperty overloads mask the value before it is written.
    /// </summary>
    public IProtoLogBuilder SecureProperty(string value, string name)
    {
        return Property(SanitizeValue(value), name);
    }

    public IProtoLogBuilder SecureProperty<T>(T value, string name) where T : struct
    {
        return Property(SanitizeValue(value.ToString()), name);
    }

    public IProtoLogBuilder SecureProperty<T>(T value, bool isSpecified, string name) where T : struct
    {
        return Property(SanitizeValue(value.ToString()), isSpecified, name);
    }

    public IProtoLogBuilder SecureProperty(string value, bool isSpecified, string name)
    {
        return Property(SanitizeValue(value), isSpecified, name);
    }

    /// <summary>
    /// Each call appends another '}' and returns the shared builder, not a copy.
    /// </summary>
    public virtual StringBuilder Build()
    {
        AppendString("}");
        return _builder;
    }

    /// <summary>
    /// A null value is logged as {Unspecified}.
    /// </summary>
    public IProtoLogBuilder StringProperty(string value, string name)
    {
        return Property(value, value != null, name);
    }

    /// <summary>
    /// A maxLoggedLength of 0 turns trimming off.
    /// </summary>
    public IProtoLogBuilder StringProperty(string value, string name, int maxLoggedLength)
    {
        return Property(GetSubstring(value, maxLoggedLength), name);
    }

    public IProtoLogBuilder StringProperty(string value, bool isSpecified, string name, int maxLoggedLength)
    {
        return Property(GetSubstring(value, maxLoggedLength), isSpecified, name);
    }

    /// <summary>
    /// Lists of two items or fewer are always logged in full, because first ... last would not make
    /// them shorter.
    /// </summary>
    private bool CanLogFull(ListPropertyOptions options, int count)
    {
        var showAll = options.HasBitFlag(ListPropertyOptions.ShowAll);
        var canLogFull = _showDevelopmentFeatures.ShowTestTools && _verboseLoggingProvider.IsFullLogEnabled;
        var isSmallCollection = count <= 2;

        return canLogFull || showAll || isSmallCollection;
    }

    private IProtoLogBuilder LogAll<T>(IList<T> values, string name, int count, bool logOnlyIfTestToolsEnabled)
    {
        if (values != null)
        {
            return ListPropertyImpl(values, name, count, logOnlyIfTestToolsEnabled);
        }

        return StringProperty("null", name);
    }

    private IProtoLogBuilder LogFirstAndLast<T>(IList<T> values, string name, int count, bool logOnlyIfTestToolsEnabled)
    {
        if (values == null)
        {
            return StringProperty("null", name);
        }

        // realLength carries the true count, so with 10 items the output still starts with [10]
        // even though only the first item, the separator and the last item are listed.
        return ListPropertyImpl(new object[]
            {
                values.FirstOrDefault(),
                " ... ",
                values.LastOrDefault(),
            }, name,
            count,
            logOnlyIfTestToolsEnabled);
    }

    /// <summary>
    /// When development features are hidden, a non-empty value is replaced by its length only:
    /// "secret" becomes "*** [TotalLength = 6]". A null value becomes "".
    /// </summary>
    private string SanitizeValue(string value)
    {
        if (!_showDevelopmentFeatures.ShowDevelopmentFeatures && !string.IsNullOrEmpty(value))
        {
            return "*** [TotalLength = " + value.Length + "]";
        }

        return value ?? "";
    }

    /// <summary>
    /// Example: "abcdefghij" with a maximum of 5 gives n=2. The odd maximum adds one more character
    /// on the left, so the result is "abc...ij [TotalLength = 10]". A maximum of 4 gives "ab...ij".
    /// </summary>
    private static string GetSubstring(string value, int maxLoggedLength) // Left N characters, '...', Right N characters
    {
        if (string.IsNullOrEmpty(value) || maxLoggedLength == 0)
        {
            return value;
        }

        var length = value.Length;

        // No need for trimming
        if (length <= maxLoggedLength)
        {
            return value;
        }

        // Fallback for odd value, 'a' -> 'a...'
        if (maxLoggedLength == 1)
        {
            return $"{value.Substring(0, maxLoggedLength)}... [TotalLength = {length}]";
        }

        // Left and Right characters
        var n = maxLoggedLength / 2;
        var isEven = maxLoggedLength % 2 == 0;
        var result = $"{value.Substring(0, n + (!isEven ? 1 : 0))}...{value.Substring(length - n, n)} [TotalLength = {length}]";

        return result;
    }

    /// <summary>
    /// With the test-tools-only flag set and test tools hidden, the property is left out entirely.
    /// The output format is [count][item, item, ] with a trailing separator.
    /// </summary>
    private IProtoLogBuilder ListPropertyImpl<T>(IList<T> values, string name, int realLength, bool logOnlyIfTestToolsEnabled)
    {
        if (logOnlyIfTestToolsEnabled && !_showDevelopmentFeatures.ShowTestTools)
        {
            return this;
        }

        var builder = new StringBuilder();
        builder.AppendFormat("[{0}][", realLength);

        foreach (var value in values)
        {
            builder.Append(AsString(value));
            builder.Append(", ");
        }

        builder.Append(']');

        return Property(builder, name);
    }

    protected void AppendString(string text) => _builder.Append(text);

    protected void AppendChar(char symbol) => _builder.Append(symbol);

    protected void AppendValue<T>(T value) => _builder.Append(AsString(value));

    /// <summary>
    /// An empty string shows as {Empty String}, loggable proto objects are rendered recursively,
    /// and null shows as "null".
    /// </summary>
    private string AsString<T>(T value)
    {
        switch (value)
        {
            case string { Length: 0 }:
                return "{Empty String}";

            case ILoggableProtoObject protoObject:
                var builder = CreateLoggerFor(protoObject);

                protoObject.Log(builder);

                return builder.Build().ToString();

            case null:
                return "null";

            default:
                return value.ToString() ?? "null";
        }
    }

    /// <summary>
    /// Subclasses supply the builder used to render nested loggable objects.
    /// </summary>
    protected abstract IProtoLogBuilder CreateLoggerFor(ILoggableProtoObject protoObject);
}
