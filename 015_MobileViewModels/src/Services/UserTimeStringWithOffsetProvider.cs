using System;
using Core.Container;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Time;
using Mobile.ViewModels.Services.UserTimeOffset;

namespace Mobile.ViewModels.Services
{
    public interface IUserTimeStringWithOffsetProvider : IReadyStatusProvider
    {
        /// <summary>
        ///     Converts UTC time to given user's time and formats it according to 'format'
        /// </summary>
        /// <param name="utcDateTime">UTC time</param>
        /// <param name="format">Format string</param>
        /// <returns>Formatted datetime string</returns>
        string Get(DateTime utcDateTime, string format);
    }

    /// <summary>
    ///     Creates <see cref="DateTime"/> representations according to the user's time offset.
    /// </summary>
    [Export(InstanceKind.Lazy, typeof(IUserTimeStringWithOffsetProvider))]
    public class UserTimeStringWithOffsetProvider : ReadyStatusWrapper, IUserTimeStringWithOffsetProvider
    {
        private readonly IUserOffsetPostfixService _userOffsetPostfixService;

        private readonly IUserTimeService _userTimeService;

        /// <summary>
        /// Readiness comes from the user time service through the base wrapper, so this provider is
        /// ready only once that service is.
        /// </summary>
        public UserTimeStringWithOffsetProvider(IUserTimeService userTimeService, IUserOffsetPostfixService userOffsetPostfixService)
            : base(userTimeService)
        {
            _userTimeService = userTimeService;
            _userOffsetPostfixService = userOffsetPostfixService;
        }

        public string Get(DateTime utcDateTime, string format)
        {
            // Throws instead of formatting with an unknown offset. Callers must check IsReady
            // first.
            if (!IsReady)
                throw new InvalidOperationException($"{nameof(UserTimeStringWithOffsetProvider)} is not Ready");

            var userTime = _userTimeService.UtcToUserTime(utcDateTime);

            var dateTimeString = userTime.ToString(format);
            // The label comes from the postfix service's own offset source, while the conversion
            // above uses the user time service.
            return _userOffsetPostfixService.AddOffsetPostfix(dateTimeString);
        }
    }
}
