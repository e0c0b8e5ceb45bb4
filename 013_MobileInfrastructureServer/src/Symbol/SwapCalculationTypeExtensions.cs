/*
 * Maps the three proto swap calculation types to the domain value of the same name. Any other
 * value, such as an undefined number cast to the proto enum, throws ArgumentOutOfRangeException.
 */
namespace Mobile.Infrastructure.Server.Symbol;

using System;
using Core.Protobuf.Server.Common;
using Domain.Symbols;

public static class SwapCalculationTypeExtensions {
	public static SwapCalculationType ToDomain(this ProtoSwapCalculationType protoSwapCalculationType) =>
		protoSwapCalculationType switch {
			ProtoSwapCalculationType.BYPOINTS       => SwapCalculationType.BYPOINTS,
			ProtoSwapCalculationType.INPERCENTAGE   => SwapCalculationType.INPERCENTAGE,
			ProtoSwapCalculationType.INMONEYBYPOINT => SwapCalculationType.INMONEYBYPOINT,
			_                                       => throw new ArgumentOutOfRangeException(nameof (protoSwapCalculationType), protoSwapCalculationType, null),
		};
}
