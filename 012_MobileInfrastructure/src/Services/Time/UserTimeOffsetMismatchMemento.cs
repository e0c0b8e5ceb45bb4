/*
 * Persisted state for the time-zone mismatch prompt: the opt-out flag, when the prompt was last
 * declined, and the device offset at that moment.
 */
using System;
using Mobile.Domain.Persistence;
namespace Mobile.Infrastructure.Services.Time;
public class UserTimeOffsetMismatchMemento:IRootMemento
{
	public bool IsDoNotShowAgainPressed{get;set;}
	public DateTime LastDeclinedDateTime{get;set;}
	public TimeSpan LastDetectedLocalTimeOffset{get;set;}
}
