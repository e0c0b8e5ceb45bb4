/*
 * Builds a symbol's size constraints from its proto minimum, maximum and step stake, each
 * converted from cents with ToMoneyFromCents and passed in that order.
 */
namespace Mobile.Infrastructure.Server.Symbol;

using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;
using Domain.Symbols;

[Export(typeof (IStakeConstraintsTranslator))]
public class StakeConstraintsTranslator : IStakeConstraintsTranslator {
	public ISizeConstraints Translate(ProtoSymbol protoSymbol) =>
		new SizeConstraints(
							protoSymbol.MinStake.ToMoneyFromCents(),
							protoSymbol.MaxStake.ToMoneyFromCents(),
							protoSymbol.StepStake.ToMoneyFromCents());
}
