/*
 * Registers the single BecomeIntroductionBrokerRequested value of IntroductionBrokerRequestMemento
 * with the mapper, keyed by its property name, so it can be read from and written back to the
 * memento.
 */
using Core.Mapper.Configuration;
using Mobile.ViewModels.Persistence.Mementoes;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public class IntroductionBrokerRequestMementoMap : ClassMap<IntroductionBrokerRequestMemento>
    {
        public IntroductionBrokerRequestMementoMap()
        {
            Map(
                nameof(IntroductionBrokerRequestMemento.BecomeIntroductionBrokerRequested),
                m => m.BecomeIntroductionBrokerRequested,
                (m, v) => m.BecomeIntroductionBrokerRequested = v);
        }
    }
}
