/*
 * Order-creation command that also carries a price.
 */
using Mobile.Domain.Trading.Commands;

namespace Mobile.Domain.Trading.Create;

public interface IRiskRewardOrderCommand : ICreateOrderCommand
{
	decimal Price { get; }
}
