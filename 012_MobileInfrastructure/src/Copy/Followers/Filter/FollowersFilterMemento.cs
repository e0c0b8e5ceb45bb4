/*
 * Holds the persisted followers filter selection and maps it for storage, with FilterTypes saved
 * as an integer through the enum converter.
 */
using Mobile.Domain.Copy.Followers.Filter;
using Mobile.Domain.Persistence;
using Core.Mapper.Configuration;
using Core.Mapper.Converters;

namespace Mobile.Infrastructure.Copy.Followers.Filter
{
    public class FollowersFilterMemento : IRootMemento
    {
        public FollowersFilterMemento()
        {
            // The default applies until a saved value overwrites it, so stopped followers start
            // hidden.
            FilterTypes = FollowersFilterType.Active | FollowersFilterType.Paused;
        }

        public FollowersFilterType FilterTypes { get; set; }
    }

    public class FollowersFilterMementoMap : ClassMap<FollowersFilterMemento>
    {
        public FollowersFilterMementoMap()
        {
            Map(nameof(FollowersFilterMemento.FilterTypes), m => m.FilterTypes, (m, value) => m.FilterTypes = value)
                .UseTypeConverter<EnumToIntConverter<FollowersFilterType>>();
        }
    }
}
