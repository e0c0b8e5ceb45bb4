/*
 * Read by DataBinding, which resolves Mode and applies the converter and fallback.
 */
using Core.Binding.Bindings.Target;
using Core.Binding.Combiners;
using Core.Binding.Converters;

namespace Core.Binding.Bindings;

/// <summary>
/// What one fluent Bind(...) call described, before it is applied.
/// </summary>
internal sealed class BindingDescription
{
    public BindingDescription(object target)
    {
        Target = target;
    }

    public object Target { get; }

    public string TargetName { get; set; }

    public Func<object, ITargetBinding> TargetBindingFactory { get; set; }

    /// <summary>
    /// Without a Combiner, DataBinding reads only the first path, so several paths take effect only
    /// together with a combiner.
    /// </summary>
    public List<SourcePath> Sources { get; } = new();

    public IValueCombiner Combiner { get; set; }

    public IValueConverter Converter { get; set; }

    public object ConverterParameter { get; set; }

    /// <summary>
    /// Kept apart from Fallback so that a null fallback can still be chosen over the target-type
    /// default.
    /// </summary>
    public bool HasFallback { get; set; }

    public object Fallback { get; set; }

    public BindingMode Mode { get; set; } = BindingMode.Default;
}
