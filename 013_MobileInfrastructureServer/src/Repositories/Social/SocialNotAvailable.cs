/*
 * Result variant returned when the server answers CANT_ROUTE_REQUEST.
 */
using Core.Tools.Tasks;

namespace Mobile.Infrastructure.Server.Repositories.Social;

public sealed record SocialNotAvailable<T> : Result<T>;
