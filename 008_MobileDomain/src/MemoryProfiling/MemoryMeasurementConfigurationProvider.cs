namespace Mobile.Domain.MemoryProfiling
{
  /// <summary>
  /// Switches for the memory monitor: instances are tracked only while measurement is enabled;
  /// creation stack traces are kept only while capturing is enabled too.
  /// </summary>
  public sealed class MemoryMeasurementConfigurationProvider
  {
    private volatile bool _isEnabled;
    private volatile bool _isStackTraceCapturingEnabled;

    public static MemoryMeasurementConfigurationProvider Instance { get; } = new MemoryMeasurementConfigurationProvider();

    public bool IsEnabled
    {
      get => _isEnabled;
      set => _isEnabled = value;
    }

    public bool IsStackTraceCapturingEnabled
    {
      get => _isStackTraceCapturingEnabled;
      set => _isStackTraceCapturingEnabled = value;
    }
  }
}
