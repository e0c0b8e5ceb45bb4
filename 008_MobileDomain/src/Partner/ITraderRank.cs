/*
 * A rank whose name, parent-partner and broker percentages and volume are settable. IBPercentage
 * is read-only, and Updated signals changes.
 */
using System;

namespace Mobile.Domain.Partner
{
    public interface ITraderRank
    {
        int Id { get; }

        string Name { get; set; }

        int ParentPartnerPercentage { get; set; }

        int BrokerPercentage { get; set; }

        int IBPercentage { get; }

        decimal Volume { get; set; }

        event Action Updated;
    }
}
