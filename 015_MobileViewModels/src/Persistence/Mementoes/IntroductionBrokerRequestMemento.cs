/*
 * Records a BecomeIntroductionBrokerRequested flag per long key; the dictionary starts empty and
 * its setter is internal, so only code in this assembly can replace it.
 */
using System.Collections.Generic;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes;

public class IntroductionBrokerRequestMemento:IRootMemento
{
    public IntroductionBrokerRequestMemento()
    {
        BecomeIntroductionBrokerRequested = new Dictionary<long, bool>();
    }

    public Dictionary<long, bool> BecomeIntroductionBrokerRequested { get; internal set; }
}
