namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// Tracked instance counts per type and the memory figures at one moment (or the difference of two such moments).
  /// </summary>
  public sealed class MemorySnapshot
  {
    public MemorySnapshot(
      TypeSummary[] typeSummaries,
      long managedUsedMemoryInMegabytes,
      long totalUsedMemoryInMegabytes,
      long totalPhoneMemoryInMegabytes = 0)
    {
      TypeSummaries = typeSummaries;
      ManagedUsedMemoryInMegabytes = managedUsedMemoryInMegabytes;
      TotalUsedMemoryInMegabytes = totalUsedMemoryInMegabytes;
      TotalPhoneMemoryInMegabytes = totalPhoneMemoryInMegabytes;
    }

    public TypeSummary[] TypeSummaries { get; }

    public long ManagedUsedMemoryInMegabytes { get; }

    public long TotalUsedMemoryInMegabytes { get; }

    public long TotalPhoneMemoryInMegabytes { get; }
  }
}
