/*
 * Parse walks a lambda body from the outermost member inward to the parameter. It records one step
 * per property read, instance field read or indexer read, then reverses the list at the end.
 * Conversions are skipped. Constant indexer arguments are read directly; other arguments are
 * compiled and run once.
 */
using System.Linq.Expressions;
using System.Reflection;
using Core.Binding.Exceptions;

namespace Core.Binding.Bindings;

/// <summary>
/// The chain of members a source expression reads, e.g. vm => vm.Panel.Size.Value gives Panel, Size,
/// Value; vm => vm gives no step (the data context itself); vm => vm.Errors[name] ends with an
/// indexer step whose arguments are evaluated once.
/// </summary>
internal sealed class SourcePath
{
    private SourcePath(IReadOnlyList<SourcePathStep> steps, Type valueType)
    {
        Steps = steps;
        ValueType = valueType;
    }

    public IReadOnlyList<SourcePathStep> Steps { get; }

    /// <summary>
    /// This is the lambda's declared return type, which may differ from the last step's type, e.g.
    /// object when the read is boxed.
    /// </summary>
    public Type ValueType { get; }

    public string Text => Steps.Count == 0 ? "." : string.Join(".", Steps.Select(s => s.Name));

    public static SourcePath Parse(LambdaExpression expression)
    {
        if (expression == null)
            throw new ArgumentNullException(nameof(expression));

        var steps = new List<SourcePathStep>();
        var current = expression.Body;

        while (true)
        {
            switch (current)
            {
                // Casts such as the boxing in vm => (object)vm.Count are stripped, so the path
                // still reads Count.
                case UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked or ExpressionType.TypeAs } unary:
                    current = unary.Operand;
                    continue;

                // For a static property the instance expression is null, so current becomes null,
                // reaches the default case and throws.
                case MemberExpression { Member: PropertyInfo property } member:
                    steps.Add(SourcePathStep.ForProperty(property));
                    // For vm => vm.Panel.Size.Value the loop records Value first, then Size, then
                    // Panel, before it reaches vm.
                    current = member.Expression;
                    continue;

                // Static fields have no instance expression and fall through to the exception.
                case MemberExpression { Member: FieldInfo field } member when member.Expression != null:
                    steps.Add(SourcePathStep.ForField(field));
                    current = member.Expression;
                    continue;

                case MethodCallExpression { Object: not null } call when IsIndexerGetter(call.Method, out var indexer):
                    // Arguments are fixed at parse time, so for vm => vm.Errors[name] a later
                    // change of name does not change the bound key.
                    steps.Add(SourcePathStep.ForIndexer(indexer, call.Arguments.Select(Evaluate).ToArray()));
                    current = call.Object;
                    continue;

                case ParameterExpression:
                    // Reaching the parameter ends the walk; steps were gathered from the leaf
                    // inward, hence the reverse.
                    steps.Reverse();
                    return new SourcePath(steps, expression.ReturnType);

                default:
                    // Anything else is rejected, such as a method call, arithmetic, or a path
                    // rooted in a captured variable instead of the parameter.
                    throw new BindingCoreException($"Cannot bind to the expression '{expression}': only property, field and indexer reads from the parameter are supported");
            }
        }
    }

    private static bool IsIndexerGetter(MethodInfo method, out PropertyInfo indexer)
    {
        indexer = null;
        if (!method.IsSpecialName || method.GetParameters().Length == 0)
            return false;

        indexer = method.DeclaringType?
            .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(p => p.GetIndexParameters().Length > 0 && p.GetMethod == method);
        return indexer != null;
    }

    private static object Evaluate(Expression argument)
    {
        return argument is ConstantExpression constant
            ? constant.Value
            : Expression.Lambda<Func<object>>(Expression.Convert(argument, typeof(object))).Compile().Invoke();
    }
}
