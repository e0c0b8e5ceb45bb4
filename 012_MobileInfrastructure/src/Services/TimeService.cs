/*
 * Exposes server time from the server date-time repository. The base wrapper ties this service's
 * ready status to that repository. Each member returns null while the repository has no current
 * time.
 */
using System;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;

namespace Mobile.Infrastructure.Services
{
	[Export(typeof(ITimeService))]
	public class TimeService : ReadyStatusWrapper, ITimeService
	{
		private readonly IServerDateTimeRepository _serverDateTimeRepository;
		
		public TimeService(IServerDateTimeRepository serverDateTimeRepository) : base(serverDateTimeRepository)
		{
			_serverDateTimeRepository = serverDateTimeRepository;
		}

		public DateTime? Future
		{
			get
			{
				var serverUtcNow = ServerUtcNow;
				if (!serverUtcNow.HasValue)
				{
					return null;
				}
				// Seven days after the server's current UTC time; for example, Monday noon UTC
				// gives the following Monday noon UTC.
				return serverUtcNow.Value.AddDays(7);
			}
		}

		public DateTime? ServerUtcNow
		{
			get
			{
				return _serverDateTimeRepository.Now;
			}
		}
		
		public DateTimeWithTimeZone? GetServerNowInTimeZone(TimeZoneInfo targetTimeZone)
		{
			if (!ServerUtcNow.HasValue)
			{
				return null;
			}
			
			return DateTimeWithTimeZone.CreateFromUtc(ServerUtcNow.Value, targetTimeZone);
		}
	}
}
