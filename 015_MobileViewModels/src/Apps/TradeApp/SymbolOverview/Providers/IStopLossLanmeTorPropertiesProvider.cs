using System;
using System.Collections.Generic;

namespace Mobile
{
	public interface IStopLossLanmeTorPropertiesProvider
	{
	}
}
