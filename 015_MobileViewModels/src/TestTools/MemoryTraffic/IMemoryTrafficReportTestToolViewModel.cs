/*
 * The memory traffic report screen; callers see only its title and dispose it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public interface IMemoryTrafficReportTestToolViewModel : IDisposable
{
    string Title { get; }
}
