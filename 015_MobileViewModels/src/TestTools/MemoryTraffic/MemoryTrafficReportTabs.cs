/*
 * Names the two tabs of the memory traffic report, allocations first.
 */
namespace Mobile.ViewModels.TestTools.MemoryTraffic;

public enum MemoryTrafficReportTabs
{
    Allocations,
    UnboundViewModels
}
