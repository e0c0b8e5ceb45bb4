/*
 * Corrects delta values across a sequence of server-format tick data; returns nothing.
 */
using Core.Protobuf.Server.Common;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Ticks;

public interface ITickDataDeltaCorrector
{
	void Correct(IEnumerable<ITickDataInServerFormat> protoTickDatas);
}
