using System;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Chunks;
using Mobile.Infrastructure.Server.Symbols;

namespace Mobile.Infrastructure.Server.Ticks
{
    public interface IChunkyListRequestFactory<TRequest>
    {
        TRequest GetRequest();
    }
}
