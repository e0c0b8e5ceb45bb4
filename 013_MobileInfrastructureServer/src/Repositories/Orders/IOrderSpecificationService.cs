using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Orders;

/// <summary>
/// Filter predicate over raw proto orders; true means the order matches the specification.
/// </summary>
public interface IOrderSpecificationService
{
	/// <summary>
	/// Проверяет ордер <paramref name="protoOrder"/>, удовлетворяет ли он спецификации класса <see cref="IOrderSpecificationService"/>.
	/// </summary>
	/// <param name="protoOrder">ProtoOrder where to check the specification of the class or not</param>
	bool IsOrderMatches(ProtoOrder protoOrder);
}
