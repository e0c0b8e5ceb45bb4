using System;

namespace Mobile.ViewModels.Chart.DataSource;

/// <summary>
/// Loads older bars when the user scrolls the chart towards the start of the loaded history.
/// </summary>
public interface IMobileExtraDataDownloader : IDisposable
{
}
