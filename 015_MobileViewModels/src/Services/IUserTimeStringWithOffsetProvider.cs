/*
 * Formats a UTC DateTime with the given format string, and exposes a ready status.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.ViewModels.Services;

public interface IUserTimeStringWithOffsetProvider : IReadyStatusProvider
{
	string Get(DateTime utcDateTime, string format);
}
