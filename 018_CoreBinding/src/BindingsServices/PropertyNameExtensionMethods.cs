/*
 * Turns a parameterless lambda that reads a member into that member's name, and throws for a null
 * lambda or any other expression shape.
 */
using System.Linq.Expressions;

namespace Core.Binding.BindingsServices;

public static class PropertyNameExtensionMethods
{
    /// <summary>
    /// The name of the property that <paramref name="property"/> reads, e.g. "Name" for () => Name.
    /// </summary>
    public static string GetPropertyNameFromExpression<T>(this object target, Expression<Func<T>> property)
    {
        if (property == null)
            throw new ArgumentNullException(nameof(property));

        var body = property.Body;
        // A value-type member read as object arrives wrapped in one Convert node, so that single
        // layer is unwrapped before the member check.
        if (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary)
            body = unary.Operand;

        if (body is not MemberExpression memberExpression)
            throw new ArgumentException("Expression must read a property, like () => Property", nameof(property));

        return memberExpression.Member.Name;
    }
}
