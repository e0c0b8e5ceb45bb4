/*
 * Carries the trader id, creation reason and live flag of a newly created account as an immutable
 * record; the record's value equality compares all three private fields, so two creations with the
 * same values are equal events.
 */
using Mobile.Domain.Account;

namespace Mobile.Domain.Analytic.Events.Account;

public sealed record AccountCreatedAnalyticEvent: IAnalyticLoggedInEvent
{
    private readonly long traderId;
    
    private readonly AccountCreationReason reason;
    
    private readonly bool isLive;
    
    public AccountCreatedAnalyticEvent(long traderId, AccountCreationReason reason, bool isLive)
    {
        this.traderId = traderId;
        this.reason = reason;
        this.isLive = isLive;
    }
    
    public long TraderId => this.traderId;
    
    public AccountCreationReason Reason => this.reason;
    
    public bool IsLive => this.isLive;
}
