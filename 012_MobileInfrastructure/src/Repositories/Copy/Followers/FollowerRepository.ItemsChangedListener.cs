using Core.Tools.Threading.Asserts;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Infrastructure.Repositories.Copy.Followers
{
    public partial class FollowerRepository : IRepositoryItemsChangedEventListener
    {
        /// <summary>
        /// The copy accounts changed: a follower's parent account may have come or gone, so each
        /// follower's parent account parameters are filled again and the filtered view is
        /// re-evaluated.
        /// </summary>
        public void OnCollectionChanged()
        {
            ThreadAssert.IsMain();

            foreach (var follower in _items)
            {
                _followerParentAccountParametersInitService.TryInitParentAccountParameters(follower);
            }

            _filteredFollowers.Refresh();
        }
    }
}
