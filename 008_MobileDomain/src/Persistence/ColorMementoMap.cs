/*
 * Maps ColorMemento's single-letter channels to stored fields with full names: A as "Alpha", B as
 * "Blue", R as "Red" and G as "Green". Each field is read and written straight through its
 * property.
 */
using Core.Mapper.Configuration;

namespace Mobile.Domain.Persistence
{
    public class ColorMementoMap : ClassMap<ColorMemento>
    {
        public ColorMementoMap()
        {
            Map(
               "Alpha",
               x => x.A,
               (x, value) => x.A = value);
            Map(
               "Blue",
               x => x.B,
               (x, value) => x.B = value);
            Map(
               "Red",
               x => x.R,
               (x, value) => x.R = value);
            Map(
               "Green",
               x => x.G,
               (x, value) => x.G = value);
        }
    }
}
