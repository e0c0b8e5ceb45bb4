/*
 * Immutable record passing a single follower to a view model.
 */
#nullable enable
using Mobile.Domain.Copy.Followers;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying
{
    public record StopCopyingViewModelParameter
    {
        /// <summary>
        /// Settable only during object initialization.
        /// </summary>
        public IFollower Follower { get; init; }
    }
}
