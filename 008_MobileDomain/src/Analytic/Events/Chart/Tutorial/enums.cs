namespace Mobile.Domain.Analytic.Events.Chart.Tutorial
{
  /// <summary>
  /// Members take the implicit values 0, 1 and 2, so inserting one renumbers the members after it.
  /// </summary>
  public enum ChartTutorialSkippedMethod
  {
    Postponed,
    Canceled,
    Skipped
  }

  public enum ChartTutorialStartedMethod
  {
    Automatically,
    Manual,

    /// <summary>
    /// Started from the chart settings sheet; reported as "settings".
    /// </summary>
    Settings
  }
}
