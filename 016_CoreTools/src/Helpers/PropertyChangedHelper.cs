using System.Linq.Expressions;

namespace Core.Tools.Helpers;

public static class PropertyChangedHelper
{
    /// <summary>
    /// The name of the property the lambda reads, e.g. "Title" for vm => vm.Title; for a chain
    /// such as vm => vm.Symbol.Name it is the last one, "Name". A conversion around the member
    /// (boxing, casts) is skipped.
    /// </summary>
    public static string GetPropertyName(LambdaExpression propertyExpression)
    {
        var body = propertyExpression.Body;
        while (body is UnaryExpression { NodeType: ExpressionType.Convert or ExpressionType.ConvertChecked } unary)
        {
            body = unary.Operand;
        }

        if (body is MemberExpression member)
        {
            return member.Member.Name;
        }

        throw new ArgumentException($"{propertyExpression} does not read a property", nameof(propertyExpression));
    }
}
