using Mobile.Droid.Infrastructure.Views;

namespace Mobile.Droid.miriNex.Infrastructure.Views;

/// <summary>
/// A view or fragment that inflates its layout through the view action scheduler, at this priority.
/// </summary>
public interface IInflatePriorityProvider
{
    InflatePriority InflatePriority { get; }
}
