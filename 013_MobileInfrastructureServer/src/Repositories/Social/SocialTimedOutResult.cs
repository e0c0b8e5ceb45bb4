/*
 * Result variant returned when a social request is cancelled without the caller asking for it.
 */
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Repositories.Social;

public sealed record SocialTimedOutResult<T> : Result<T>;
