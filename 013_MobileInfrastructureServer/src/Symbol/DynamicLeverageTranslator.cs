using System.Linq;
using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Symbol
{
	/// <summary>
	/// The server sends a tier's volume in cents of USD and its leverage in cents (as the trader's leverage); both
	/// become whole units. The proto carries no name or description.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IDynamicLeverageTranslator))]
	public class DynamicLeverageTranslator : IDynamicLeverageTranslator
	{
		public IDynamicLeverage Translate(ProtoDynamicLeverage proto)
		{
			var leverage = new DynamicLeverage(proto.LeverageId, string.Empty, string.Empty);
			foreach (var tier in proto.Tiers.OrderBy(t => t.Volume))
			{
				leverage.Tiers.Add(new DynamicLeverageTier(tier.Volume / 100m, tier.Leverage / 100m));
			}

			return leverage;
		}

		public IDynamicLeverage Translate(ProtoGetDynamicLeverageByIDRes proto)
		{
			return proto?.Leverage == null ? null : Translate(proto.Leverage);
		}
	}
}
