using System;

namespace Mobile.ViewModels.TestTools.Memory
{
    public interface IMemoryReportCommand : IDisposable
    {
    }
}
