/*
 * Translates dynamic leverage from either a proto leverage object or a get-by-id response into one
 * domain type.
 */
using Mobile.Domain.Symbols;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Symbol
{
	public interface IDynamicLeverageTranslator
	{
		IDynamicLeverage Translate(ProtoDynamicLeverage proto);
		IDynamicLeverage Translate(ProtoGetDynamicLeverageByIDRes proto);
	}
}
