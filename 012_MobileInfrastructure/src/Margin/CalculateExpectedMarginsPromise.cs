using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Promises.Requests;

namespace Mobile.Infrastructure.Margin
{
    [Export(InstanceKind.Transient, typeof(ICalculateExpectedMarginsPromise))]
    public class CalculateExpectedMarginsPromise: Promise<CalculateExpectedMarginsResult>, ICalculateExpectedMarginsPromise
    {
        private readonly IServerCommunicator _communicator;
        private readonly ExpectedMarginRequest _request;

        public CalculateExpectedMarginsPromise(IServerCommunicator communicator, ExpectedMarginRequest request)
        {
            _communicator = communicator;
            _request = request;
            // A symbol id equal to its default value is rejected before any server call, and the
            // promise is completed as a failure from inside the constructor.
            if (request.SymbolId == default)
            {
                RaiseCompleted(CalculateExpectedMarginsResult.CreateFailure());
                return;
            }

            if (request.Stakes is {Length: > 0} && request.Volumes is {Length: > 0})
            {
                RaiseCompleted(CalculateExpectedMarginsResult.CreateFailure());
                return;
            }
            
            // This point is reached only when at most one list is non-empty. The send waits until
            // the communicator is ready and runs once.
            if (request.Stakes is {Length: > 0} || request.Volumes is {Length: > 0})
            {
                _communicator.InvokeOnceWhenReady(SendRequest);
            }
            else
            {
                RaiseCompleted(CalculateExpectedMarginsResult.CreateSuccess(new List<ExpectedMarginResponse>()));
            }
        }

        private void SendRequest()
        {
            _communicator.SendRequest(CreateProtoCalculateExpectedMarginReq()).OnComplete(OnRequestCompleted);
        }

        private Core.Protobuf.Server.Common.ProtoCalculateExpectedMarginReq CreateProtoCalculateExpectedMarginReq()
        {
            var req = new Core.Protobuf.Server.Common.ProtoCalculateExpectedMarginReq
            {
                TraderId = _request.TraderId,
                SymbolId = _request.SymbolId,
            };
            // Only the non-empty list is copied, each element converted to protobuf money, and the
            // other request field stays unset.
            if (_request.Volumes is {Length: > 0})
            {
                req.Volume = _request.Volumes.Select(x => x.ToProtoMoney()).ToArray();
            }

            if (_request.Stakes is {Length: > 0})
            {
                req.Stake = _request.Stakes.Select(x => x.ToProtoMoney()).ToArray();

            }
            return req;
        }

        private void OnRequestCompleted(OperationResultArgs args)
        {
            // A failed call, or a response of any other type, completes the promise as a failure
            // with an empty margin list.
            if (!args.Succeed || !(args.Response is Core.Protobuf.Server.Common.ProtoCalculateExpectedMarginRes response))
            {
                RaiseCompleted(CalculateExpectedMarginsResult.CreateFailure());
                return;
            }

            var expectedMargins =
                response.Margin.Select(expectedMargin => ToDomain(response, expectedMargin)).ToList();

            RaiseCompleted(CalculateExpectedMarginsResult.CreateSuccess(expectedMargins));
        }
        
        private static ExpectedMarginResponse ToDomain(Core.Protobuf.Common.IProtoMoneyDigits protoMoneyDigits, Core.Protobuf.Server.Common.ProtoExpectedMargin proto)
        {
            // Each returned margin may carry only one of stake or volume. When both are set, this
            // exception leaves OnRequestCompleted before RaiseCompleted runs.
            if (proto.ShouldSerializeStake() && proto.ShouldSerializeVolume())
            {
                throw new Exception($"ProtoExpectedMargin specifies both Stake({proto.Stake}) and Volume({proto.Volume})");
            }
            return new ExpectedMarginResponse()
            {
                BuyMargin = protoMoneyDigits.ToMoneyWithPrecision(proto.BuyMargin),
                SellMargin = protoMoneyDigits.ToMoneyWithPrecision(proto.SellMargin),
                VolumeOrStake = proto.ShouldSerializeStake() ? proto.Stake.ToMoneyFromCents() : proto.Volume.ToMoneyFromCents()
            };
        }

    }
    
    public class CalculateExpectedMarginsResult: PromiseResult
    {
        public CalculateExpectedMarginsResult(bool succeed, IList<ExpectedMarginResponse> expectedMargins): base(succeed)
        {
            ExpectedMargins = expectedMargins;
        }
        
        public IList<ExpectedMarginResponse> ExpectedMargins { get;  }
        
        public static CalculateExpectedMarginsResult CreateSuccess(IList<ExpectedMarginResponse> expectedMargins)
        {
            return new CalculateExpectedMarginsResult(true, expectedMargins);
        }
        
        /// <summary>
        /// Failure results carry an empty list rather than null.
        /// </summary>
        public static CalculateExpectedMarginsResult CreateFailure()
        {
            return new CalculateExpectedMarginsResult(false, new List<ExpectedMarginResponse>());
        }
    }

}
