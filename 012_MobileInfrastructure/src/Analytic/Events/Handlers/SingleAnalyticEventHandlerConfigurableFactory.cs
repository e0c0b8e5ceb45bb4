/*
 * Builds an event handler from a list of property writers added by the fluent With methods. Create
 * copies the list into an array, so writers added later never reach a handler that already exists.
 * The handler's CreateProperties runs the writers in order into a fresh dictionary, and each
 * writer formats its values as invariant strings.
 */
using System.Globalization;
using Mobile.Domain.Analytic.Events;
using Mobile.Infrastructure.Analytic.Events.Handlers.InternalEvents.Properties.Providers;

namespace Mobile.Infrastructure.Analytic.Events.Handlers;

/// <summary>
/// Collects the property readers in the order they are added; a later property of the same name
/// replaces an earlier one when the event is sent.
/// </summary>
public sealed class SingleAnalyticEventHandlerConfigurableFactory<TEvent> : ISingleAnalyticEventHandlerConfigurableFactory<TEvent>
    where TEvent : IAnalyticEvent
{
    /// <summary>
    /// This text is sent for a required or provider value that is null.
    /// </summary>
    private const string NullValue = "null";

    private readonly string _eventName;
    private readonly List<Action<TEvent, Dictionary<string, string>>> _propertyWriters = new();

    public SingleAnalyticEventHandlerConfigurableFactory(string eventName)
    {
        _eventName = eventName;
    }

    public ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithProperty(string name, Func<TEvent, object> valueProvider)
    {
        // A required property is always written, and a null value is sent as the text null.
        _propertyWriters.Add((analyticEvent, properties) => properties[name] = Format(valueProvider(analyticEvent)) ?? NullValue);
        return this;
    }

    public ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithOptionalProperty(string name, Func<TEvent, object> valueProvider)
    {
        // An optional property is left out when its value is null, which keeps any earlier value
        // for that name in place.
        _propertyWriters.Add((analyticEvent, properties) =>
        {
            var value = Format(valueProvider(analyticEvent));
            if (value != null)
            {
                properties[name] = value;
            }
        });
        return this;
    }

    public ISingleAnalyticEventHandlerConfigurableFactory<TEvent> WithProperties(IAnalyticEventPropertiesProvider propertiesProvider)
    {
        _propertyWriters.Add((_, properties) =>
        {
            foreach (var (name, value) in propertiesProvider.GetProperties())
            {
                // Every provider pair is written, with null values sent as the null text. A
                // provider that yields nothing adds nothing.
                properties[name] = Format(value) ?? NullValue;
            }
        });
        return this;
    }

    public IAnalyticEventHandler Create() => new Handler(_eventName, _propertyWriters.ToArray());

    /// <summary>
    /// Values go out as invariant text: true becomes "true", 1.5m becomes "1.5".
    /// </summary>
    private static string Format(object value) => value switch
    {
        null => null,
        string text => text,
        bool flag => flag ? "true" : "false",
        IFormattable formattable => formattable.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString()
    };

    private sealed class Handler : IAnalyticEventHandler
    {
        private readonly Action<TEvent, Dictionary<string, string>>[] _propertyWriters;

        public Handler(string eventName, Action<TEvent, Dictionary<string, string>>[] propertyWriters)
        {
            EventName = eventName;
            _propertyWriters = propertyWriters;
        }

        public string EventName { get; }

        public IReadOnlyDictionary<string, string> CreateProperties(IAnalyticEvent analyticEvent)
        {
            var properties = new Dictionary<string, string>();
            // An event of a type other than TEvent gets an empty dictionary instead of an
            // exception.
            if (analyticEvent is TEvent typedEvent)
            {
                foreach (var writer in _propertyWriters)
                {
                    // For example, WithProperty("a", 1) followed by WithProperty("a", 2) sends a
                    // as "2", because the writers run in registration order.
                    writer(typedEvent, properties);
                }
            }

            return properties;
        }
    }
}
