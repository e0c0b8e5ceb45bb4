/*
 * One partner deal row for display, with identifiers, execution time, symbol name, and the volume
 * and reward amounts.
 */
using System;

namespace Mobile.ViewModels.PartnerProgram.PartnerCenter.History
{
    public interface IPartnerDealViewModel
    {
        public long DealId { get; }
        public DateTime ExecutionTime { get; }
        public long Account { get; }
        public string SymbolName { get; }
        public decimal Volume { get; }
        public decimal Reward { get; }
    }
}
