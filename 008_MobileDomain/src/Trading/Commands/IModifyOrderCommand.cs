/*
 * Command that modifies an existing order; ModifiedFields marks which fields changed, while price,
 * expiration, LanmeTor protection and stop loss are nullable.
 */
using System;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Modify;

namespace Mobile.Domain.Trading.Commands
{
    public interface IModifyOrderCommand : ITradeCommand
    {
        ModifiedOrderFields ModifiedFields { get; }
        long OrderId { get; }
        
        decimal? Price { get; }
        DateTime? ExpirationDate { get; }
        
        LanmeTorProtection? LanmeTorProtection { get; }
        
        IStopLoss? StopLoss { get; }
    }
}
