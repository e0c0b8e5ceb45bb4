/*
 * Values flow from SourcePathObserver instances, which are rebuilt for each data context, through
 * TryGetSourceValue and the optional combiner and converter, into ITargetBinding.SetValue. Target
 * changes flow back through OnTargetValueChanged to the single source path. The flags
 * _isUpdatingTarget and _isUpdatingSource record which direction is writing, so echoes can be
 * filtered. Target events are subscribed only after the first data context is applied.
 */
using System.Diagnostics;
using System.Globalization;
using Core.Binding.Bindings.Target;
using Core.Binding.Converters;

namespace Core.Binding.Bindings;

/// <summary>
/// An applied binding: reads the source paths from the data context, combines and converts the
/// value, writes it to the target binding, follows source changes, and writes target changes back
/// to the source in the modes that do so.
/// </summary>
internal sealed class DataBinding : IBinding
{
    private readonly BindingDescription _description;
    private readonly ITargetBinding _targetBinding;
    private readonly BindingMode _mode;
    private SourcePathObserver[] _sources = [];
    private object _dataContext;
    private bool _isDisposed;
    private bool _isSubscribedToTarget;
    private bool _isUpdatingTarget;
    private bool _isUpdatingSource;

    public DataBinding(BindingDescription description, ITargetBinding targetBinding)
    {
        _description = description;
        _targetBinding = targetBinding;

        var mode = description.Mode == BindingMode.Default ? targetBinding.DefaultMode : description.Mode;
        // Example: a Default description on a target whose DefaultMode is TwoWay gives TwoWay. If
        // the target also reports Default, OneWay is used.
        _mode = mode == BindingMode.Default ? BindingMode.OneWay : mode;

        _targetBinding.ValueChanged += OnTargetValueChanged;
    }

    public BindingMode Mode => _mode;

    public object DataContext
    {
        get => _dataContext;
        set
        {
            if (_isDisposed)
                return;

            // Setting the data context, even to the same object, rebuilds every observer and
            // rewrites the target.
            _dataContext = value;
            ReplaceSources();
        }
    }

    private void ReplaceSources()
    {
        foreach (var source in _sources)
            source.Dispose();

        var observe = _mode.UpdatesTargetOnSourceChange();
        _sources = _description.Sources.Select(path => new SourcePathObserver(path, _dataContext, observe)).ToArray();
        foreach (var source in _sources)
            source.Changed += OnSourceChanged;

        // The first write to the target happens before target events are hooked. The subscription
        // is made once and kept for all later data contexts.
        UpdateTarget();

        if (!_isSubscribedToTarget)
        {
            _isSubscribedToTarget = true;
            _targetBinding.SubscribeToEvents();
        }
    }

    private void OnSourceChanged()
    {
        if (_isDisposed)
            return;

        // A change the binding itself wrote back is not sent to the target again in this mode.
        if (_isUpdatingSource && _mode == BindingMode.TwoWayWithoutUpdatingFromAction)
            return;

        UpdateTarget();
    }

    private void UpdateTarget()
    {
        var isAvailable = TryGetSourceValue(out var value);

        if (isAvailable && _description.Converter != null)
        {
            try
            {
                value = _description.Converter.Convert(value, _targetBinding.TargetType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            catch (Exception exception)
            {
                Trace.WriteLine($"Binding to {DescribeSources()}: converter {_description.Converter.GetType().Name} failed: {exception}");
                // A failing converter is logged with Trace and treated like a missing source
                // value, so the fallback applies.
                isAvailable = false;
            }
        }

        if (!isAvailable)
            value = _description.HasFallback ? _description.Fallback : ValueCast.ChangeType(null, _targetBinding.TargetType);

        // Set around SetValue so that a ValueChanged raised by the target while it is being
        // written is not written back to the source.
        _isUpdatingTarget = true;
        try
        {
            _targetBinding.SetValue(value);
        }
        finally
        {
            _isUpdatingTarget = false;
        }
    }

    private bool TryGetSourceValue(out object value)
    {
        value = null;
        // With no source paths there is no value, and the target receives the fallback.
        if (_sources.Length == 0)
            return false;

        if (_description.Combiner == null)
            return _sources[0].TryGetValue(out value);

        var values = new object[_sources.Length];
        for (var i = 0; i < _sources.Length; i++)
        {
            // One unreadable source makes the combined value unavailable. For example, with two
            // paths where the second cannot be read, the combiner is not called and the fallback
            // is used.
            if (!_sources[i].TryGetValue(out values[i]))
                return false;
        }

        value = _description.Combiner.Combine(values);
        return true;
    }

    private void OnTargetValueChanged(object sender, TargetChangedEventArgs e)
    {
        if (_isDisposed || _isUpdatingTarget || !_mode.UpdatesSourceOnTargetChange())
            return;

        // Combined values cannot be split back into their sources.
        if (_sources.Length != 1 || _description.Combiner != null)
            return;

        var source = _sources[0];
        var steps = source.Path.Steps;
        // An empty path binds the data context itself, which cannot be replaced from the target.
        if (steps.Count == 0)
            return;

        var sourceType = steps[^1].ValueType;
        var value = e.Value;

        if (_description.Converter != null)
        {
            try
            {
                value = _description.Converter.ConvertBack(value, sourceType, _description.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            catch (NotSupportedException)
            {
                // A converter that throws NotSupportedException skips the write-back; any other
                // exception propagates.
                return;
            }
        }

        _isUpdatingSource = true;
        try
        {
            // The value is changed to the last step's value type, because the target's property
            // type may differ from the type of the source member.
            source.TrySetValue(ValueCast.ChangeType(value, sourceType));
        }
        finally
        {
            _isUpdatingSource = false;
        }
    }

    private string DescribeSources() => string.Join(", ", _description.Sources.Select(s => s.Text));

    public void Dispose()
    {
        // Repeated calls do nothing. After disposal the DataContext setter ignores new values.
        if (_isDisposed)
            return;

        _isDisposed = true;

        foreach (var source in _sources)
            source.Dispose();
        _sources = [];

        _targetBinding.ValueChanged -= OnTargetValueChanged;
        _targetBinding.Dispose();
        _dataContext = null;
    }
}
