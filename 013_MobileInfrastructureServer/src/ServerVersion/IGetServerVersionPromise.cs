/*
 * Names the promise type whose result is a GetServerVersionResult; it adds no members to IPromise.
 */
using Core.Protobuf.Common;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Infrastructure.Server.ServerVersion;

public interface IGetServerVersionPromise : IPromise<GetServerVersionResult>
{
}
