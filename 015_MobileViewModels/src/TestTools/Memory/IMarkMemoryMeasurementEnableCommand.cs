using System;

namespace Mobile.ViewModels.TestTools.Memory;

public interface IMarkMemoryMeasurementEnableCommand : IDisposable
{
}
