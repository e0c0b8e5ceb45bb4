/*
 * Produces notification ids by drawing random ints, without tracking ids already issued.
 */
using Core.Container;
using Core.Tools.Random;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(INotificationIdGenerator))]
	public class NotificationIdGenerator : INotificationIdGenerator
	{
		private readonly IRandomNumbersService _randomNumbersService;

		public NotificationIdGenerator(IRandomNumbersService randomNumbersService)
		{
			_randomNumbersService = randomNumbersService;
		}

		public int GenerateNotificationId()
		{
			// The inclusive bounds give values from 0 to int.MaxValue - 1, so an id is never
			// negative, though two calls can still return the same id.
			return _randomNumbersService.GetNumberInclusive(0, int.MaxValue - 1);
		}
	}
}
