using System.Linq.Expressions;
using Core.Binding.Bindings;
using Core.Binding.Bindings.Target;
using Core.Binding.Combiners;
using Core.Binding.Converters;
using Core.Binding.Exceptions;

namespace Core.Binding.BindingContext;

/// <summary>
/// Describes one binding of <typeparamref name="TTarget"/> to the view model: the target member
/// (For) or target binding (ForTargetBindingFactory), the source path (To) or combined paths
/// (ByCombining), and optionally a converter, a fallback and a mode. Every call returns the same
/// description, so calls chain in any order.
/// </summary>
public class FluentBindingDescription<TTarget, TSource>
    where TTarget : class
{
    private readonly BindingDescription _description;

    internal FluentBindingDescription(BindingDescription description)
    {
        _description = description;
    }

    public FluentBindingDescription<TTarget, TSource> For(string targetName)
    {
        _description.TargetName = targetName;
        return this;
    }

    public FluentBindingDescription<TTarget, TSource> For<TTargetProperty>(Expression<Func<TTarget, TTargetProperty>> targetProperty)
    {
        var body = targetProperty.Body;
        if (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary)
            body = unary.Operand;

        if (body is not MemberExpression { Expression: ParameterExpression } member)
            throw new BindingCoreException($"The target expression '{targetProperty}' must read one member of the target");

        _description.TargetName = member.Member.Name;
        return this;
    }

    /// <summary>
    /// The binding writes to the target binding the factory creates for the target, instead of a
    /// member found by name.
    /// </summary>
    public FluentBindingDescription<TTarget, TSource> ForTargetBindingFactory(Func<TTarget, ITargetBinding> targetBindingFactory)
    {
        if (targetBindingFactory == null)
            throw new ArgumentNullException(nameof(targetBindingFactory));

        _description.TargetBindingFactory = target => targetBindingFactory((TTarget)target);
        return this;
    }

    public FluentBindingDescription<TTarget, TSource> To<TSourceProperty>(Expression<Func<TSource, TSourceProperty>> sourcePropertyPath)
    {
        _description.Sources.Clear();
        _description.Combiner = null;
        _description.Sources.Add(SourcePath.Parse(sourcePropertyPath));
        return this;
    }

    public FluentBindingDescription<TTarget, TSource> ByCombining<T1, T2, TResult>(ValueCombiner<T1, T2, TResult> combiner,
        Expression<Func<TSource, T1>> sourcePath1, Expression<Func<TSource, T2>> sourcePath2)
    {
        return Combine(combiner, sourcePath1, sourcePath2);
    }

    public FluentBindingDescription<TTarget, TSource> ByCombining<T1, T2, T3, TResult>(ValueCombiner<T1, T2, T3, TResult> combiner,
        Expression<Func<TSource, T1>> sourcePath1, Expression<Func<TSource, T2>> sourcePath2, Expression<Func<TSource, T3>> sourcePath3)
    {
        return Combine(combiner, sourcePath1, sourcePath2, sourcePath3);
    }

    /// <summary>
    /// Combining where the combiner's source types are not those of the paths' expressions (e.g. a
    /// generic combiner over two bool paths); the combiner receives the paths' values.
    /// </summary>
    public FluentBindingDescription<TTarget, TSource> ByCombining(IValueCombiner combiner, LambdaExpression sourcePath1, LambdaExpression sourcePath2)
    {
        return Combine(combiner, sourcePath1, sourcePath2);
    }

    public FluentBindingDescription<TTarget, TSource> WithConversion(IValueConverter converter, object converterParameter = null)
    {
        _description.Converter = converter;
        _description.ConverterParameter = converterParameter;
        return this;
    }

    /// <summary>
    /// The value the target gets while the source path cannot be read (an object along it is null)
    /// or its conversion fails.
    /// </summary>
    public FluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
    {
        _description.HasFallback = true;
        _description.Fallback = fallback;
        return this;
    }

    public FluentBindingDescription<TTarget, TSource> Mode(BindingMode mode)
    {
        _description.Mode = mode;
        return this;
    }

    public FluentBindingDescription<TTarget, TSource> OneWay() => Mode(BindingMode.OneWay);

    public FluentBindingDescription<TTarget, TSource> TwoWay() => Mode(BindingMode.TwoWay);

    private FluentBindingDescription<TTarget, TSource> Combine(IValueCombiner combiner, params LambdaExpression[] sourcePaths)
    {
        _description.Sources.Clear();
        _description.Combiner = combiner ?? throw new ArgumentNullException(nameof(combiner));
        foreach (var sourcePath in sourcePaths)
            _description.Sources.Add(SourcePath.Parse(sourcePath));
        return this;
    }
}
