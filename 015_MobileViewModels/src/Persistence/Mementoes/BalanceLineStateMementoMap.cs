/*
 * Maps the State property of BalanceLineStateMemento, passing the BalanceLineState value through
 * EnumToIntConverter whenever it is saved or restored.
 */
using Core.Mapper.Configuration;
using Core.Mapper.Converters;
using Mobile.Domain.Persistence;
using Mobile.ViewModels.Controls.BalanceLine;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class BalanceLineStateMementoMap : ClassMap<BalanceLineStateMemento>
{
    public BalanceLineStateMementoMap()
    {
        Map(t => t.State, (t, value) => t.State = value).UseTypeConverter<EnumToIntConverter<BalanceLineState>>();
    }
}
