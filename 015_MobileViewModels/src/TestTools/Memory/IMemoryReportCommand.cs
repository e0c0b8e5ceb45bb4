/*
 * A disposable command type for the memory report tool; it adds no members beyond IMobileCommand.
 */
using System;
using Core.Binding.Core;

namespace Mobile.ViewModels.TestTools.Memory
{
    public interface IMemoryReportCommand : IDisposable, IMobileCommand
    {
    }
}
