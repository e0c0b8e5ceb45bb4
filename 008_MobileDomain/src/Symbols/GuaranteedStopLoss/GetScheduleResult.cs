/*
 * A server result that carries either an error or a GslSchedule, built through one of two
 * constructors.
 */
using Mobile.Domain.Connection; 
using Mobile.Domain.Connection.Promises; 
 
namespace Mobile.Domain.Symbols.GuaranteedStopLoss 
{ 
  public class GetScheduleResult : ServerResult<GslSchedule> 
  { 
    public GetScheduleResult(Error error) : base(error) 
    { 
    } 
 
    public GetScheduleResult(GslSchedule result) : base(result) 
    { 
    } 
  } 
} 
