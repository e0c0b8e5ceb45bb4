/*
 * Registers both memento properties by name, each with a getter and a setter, so the mapper can
 * read and write CheckedUsaResidencyTodayMemento values.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Services.UsaResidency
{
    public class CheckedUsaResidencyTodayMementoMap : ClassMap<CheckedUsaResidencyTodayMemento>
    {
        public CheckedUsaResidencyTodayMementoMap()
        {
            Map(nameof(CheckedUsaResidencyTodayMemento.LastCheckedDate), m => m.LastCheckedDate, (m, value) => m.LastCheckedDate = value);
            Map(nameof(CheckedUsaResidencyTodayMemento.IsUsaResident), m => m.IsUsaResident, (m, value) => m.IsUsaResident = value);
        }
    }
}
