/*
 * Turns a trade command into the caption and the body text of a popup notification, choosing
 * localized templates from the command's state, its runtime interface and, on failure, its error
 * code. The two public methods switch on the command state and hand off to one private caption
 * method and one private message method per state. Most message methods then use a type-pattern
 * switch over the command interfaces and fill a template with trade side, order type, formatted
 * size, symbol name, price and ids. Error messages look the error code up in one of four per-kind
 * template tables, and fall back to a generic template that shows the server's error text. The
 * shared size formatter and the build configuration's IsElronexBroker flag are the only state the
 * instance holds besides those tables.
 */
using System;
using System.Collections.Generic;

using Core.Container;
using Core.Tools.Extensions;

using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Create;
using Mobile.Domain.Trading.Delete;
using Mobile.Domain.Trading.Modify;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Instrumentation.Formatting;

using static System.String;
using ICreateOrderCommand = Mobile.Domain.Trading.Commands.ICreateOrderCommand;
using IMarketCommand = Mobile.Domain.Trading.Commands.IMarketCommand;
using IModifyOrderCommand = Mobile.Domain.Trading.Commands.IModifyOrderCommand;
using IModifyPositionCommand = Mobile.Domain.Trading.Modify.IModifyPositionCommand;

namespace Mobile.ViewModels.Notifications.PopupNotifications.Notifications.Trading.Formatting
{
    /// <summary>
    /// The attribute exports the class under the ITradeCommandFormattingService contract, so
    /// consumers ask for the interface and the container supplies the two constructor dependencies.
    /// </summary>
    [Export(typeof(ITradeCommandFormattingService))]
    public sealed class TradeCommandFormattingService : ITradeCommandFormattingService
    {
        /// <summary>
        /// Stores the collaborators as they are passed in. The size formatter is used by every
        /// message that shows a volume, and the build configuration only decides the wording of
        /// some close-position and modify-position errors.
        /// </summary>
        public TradeCommandFormattingService(
            ISizeFormatter sizeFormatter,
            IBuildConfiguration buildConfiguration)
        {
            _sizeFormatter = sizeFormatter;
            _buildConfiguration = buildConfiguration;
        }

        /// <summary>
        /// Both public methods dispatch on the same five states, so a caption and a message for one
        /// command always come from matching branches. A state outside those five throws
        /// ArgumentOutOfRangeException rather than yielding an empty caption, so adding a state to
        /// TradeCommandState needs a new arm here and in GetMessage.
        /// </summary>
        public string GetCaption(ITradeCommand tradeCommand)
        {
            return tradeCommand.State switch
            {
                TradeCommandState.Executing => GetInProgressCaption(tradeCommand),
                TradeCommandState.Executed => GetCompleteCaption(tradeCommand),
                TradeCommandState.Error => GetErrorCaption(tradeCommand),
                TradeCommandState.Rejected => GetRejectedCaption(tradeCommand),
                TradeCommandState.PartialFill => GetPartialFillCaption(tradeCommand),
                _ => throw new ArgumentOutOfRangeException(),
            };
        }

        /// <summary>
        /// Unlike the caption, the message for an unrecognised command type is usually an empty
        /// string rather than a generic text. Only an unknown state throws; an unknown type in a
        /// known state falls through to Empty in each private message method.
        /// </summary>
        public string GetMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand.State switch
            {
                TradeCommandState.Executing => GetInProgressMessage(tradeCommand),
                TradeCommandState.Executed => GetExecutedMessage(tradeCommand),
                TradeCommandState.Error => GetErrorMessage(tradeCommand),
                TradeCommandState.Rejected => GetRejectedMessage(tradeCommand),
                TradeCommandState.PartialFill => GetPartialFillMessage(tradeCommand),
                _ => throw new ArgumentOutOfRangeException(),
            };
        }

        /// <summary>
        /// Maps a set of changed order fields to a success sentence for a modified order, and is
        /// read only by GetModifyOrderCommandExecutedMessage. The 15 keys cover every non-empty
        /// combination of the first four constructor flags, with the last two flags false. A lookup
        /// only hits when the command's ModifiedFields equals one of these keys, so any other
        /// value, such as one with a fifth or sixth flag set, gets the generic fallback template.
        /// Each template takes the order id as its single placeholder.
        /// </summary>
        private static readonly Dictionary<ModifiedOrderFields, string> _successTemplates = new Dictionary<ModifiedOrderFields, string>
        {
            [new ModifiedOrderFields(true, false, false, false, false, false)] = MobileStrings.Trading_TheStopLossOfTheOrderWithId_0_WasSuccessfullyModified,
            [new ModifiedOrderFields(false, true, false, false, false, false)] = MobileStrings.Trading_TheLanmeTorOfTheOrderWithId_0_WasSuccessfullyModified,
            [new ModifiedOrderFields(false, false, true, false, false, false)] = MobileStrings.Trading_TheEntryPriceOfTheOrderWithId_0_WasSuccessfullyModified,
            [new ModifiedOrderFields(false, false, false, true, false, false)] = MobileStrings.Trading_TheExpirationDateOfTheOrderWithId_0_WasSuccessfullyModified,

            [new ModifiedOrderFields(true, true, false, false, false, false)] = MobileStrings.Trading_TheStopLossAndLanmeTorOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(true, false, true, false, false, false)] = MobileStrings.Trading_TheStopLossAndEntryPriceOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(true, false, false, true, false, false)] = MobileStrings.Trading_TheStopLossAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(false, true, true, false, false, false)] = MobileStrings.Trading_TheLanmeTorAndEntryPriceOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(false, true, false, true, false, false)] = MobileStrings.Trading_TheLanmeTorAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(false, false, true, true, false, false)] = MobileStrings.Trading_TheEntryPriceAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,

            [new ModifiedOrderFields(true, true, true, false, false, false)] = MobileStrings.Trading_TheStopLossAndLanmeTorAndEntryPriceOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(true, true, false, true, false, false)] = MobileStrings.Trading_TheStopLossAndLanmeTorAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(true, false, true, true, false, false)] = MobileStrings.Trading_TheStopLossAndEntryPriceAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,
            [new ModifiedOrderFields(false, true, true, true, false, false)] = MobileStrings.Trading_TheLanmeTorAndEntryPriceAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified,

            [new ModifiedOrderFields(true, true, true, true, false, false)] = MobileStrings.Trading_TheStopLossAndLanmeTorAndEntryPriceAndExpirationDateOfTheOrderWithId_0_WereSuccessfullyModified
        };

        /// <summary>
        /// Error templates for closing a whole position, used when IsPartial is false. Their
        /// placeholders are the formatted submitted size as {0} and the symbol name as {1}. The
        /// account-halted entry reuses a shared sentence; extra arguments passed to string.Format
        /// for it are ignored, so no per-table variant is needed.
        /// </summary>
        private readonly Dictionary<ErrorCode, string> _closePositionCommandMessages =
            new Dictionary<ErrorCode, string>
            {
                {
                    ErrorCode.AbnormalVolume,
                    MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_WasNotSentBecauseTheVolumeOfOrderWasAbnormal
                },
                {
                    ErrorCode.MarketsClosed,
                    MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_WasNotSentBecauseMarketsAreClosed
                },
                {
                    ErrorCode.InstrumentIsHalted,
                    MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_WasNotSentBecauseTradingForThisCurrencyPairIsCurrentlyDisabled
                },
                {
                    ErrorCode.TradingForTheAccountIsHalted,
                    MobileStrings.TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker
                },
                {
                    ErrorCode.TooManyRequests,
                    MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_WasNotSentBecauseYouHaveSentTooManyRequests
                }
            };

        /// <summary>
        /// Error templates for market commands, shared with risk-reward order commands.
        /// Placeholders are the uppercased trade side, the formatted size and the symbol name. This
        /// table and the pending-order table are the only ones with InsufficientFunds and
        /// TooManyPendingOrders, and ExceededMaxNetVolumeError appears only here, so those codes on
        /// a close command drop to the generic fallback.
        /// </summary>
        private readonly Dictionary<ErrorCode, string> _marketOrderCommandMessages = new Dictionary<ErrorCode, string>
        {
            {
                ErrorCode.InsufficientFunds,
                MobileStrings.Trading_YourRequestTo_0__1_Of_2_WasNotSentBecauseOfInsufficientFundsInYourAccount
            },
            {
                ErrorCode.AbnormalVolume,
                MobileStrings.Trading_YourRequestTo_0__1_of_2_WasNotSentBecauseTheVolumeOfOrderWasAbnormal
            },
            {
                ErrorCode.MarketsClosed,
                MobileStrings.Trading_YourRequestTo_0__1_Of_2_WasNotSentBecauseMarketsAreClosed
            },
            {
                ErrorCode.InstrumentIsHalted,
                MobileStrings.Trading_YourRequestTo_0__1_Of_2_WasNotSentBecauseTradingForThisCurrencyPairIsCurrentlyDisabled
            },
            {
                ErrorCode.TradingForTheAccountIsHalted,
                MobileStrings.TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker
            },
            {
                ErrorCode.TooManyRequests,
                MobileStrings.Trading_YourRequestTo_0__1_Of_2_WasNotSentBecauseYouHaveSentTooManyRequests
            },
            {
                ErrorCode.TooManyPendingOrders,
                MobileStrings.Trading_YourRequestTo_0__1_Of_2_WasNotSentBecauseYouHaveToManyOpenPositionsAndOrders
            },
            {
                ErrorCode.ExceededMaxNetVolumeError,
               MobileStrings.Trading_YourOrderTo_0__1_of_2_WasNotFilledBecauseTheMaximumExposureForThisSymbolHasBeenReached
            }
        };

        /// <summary>
        /// Error templates for a partial close, chosen when IsPartial is true; the argument order
        /// matches the full-close table (volume, then symbol name). Keeping both close tables keyed
        /// by the same five codes means switching between them never changes whether a code has a
        /// dedicated sentence.
        /// </summary>
        private readonly Dictionary<ErrorCode, string> _partialClosePositionCommandMessages =
            new Dictionary<ErrorCode, string>
            {
                {
                    ErrorCode.AbnormalVolume,
                    MobileStrings.Trading_YourRequestToClose_0_Of_1_FromPositionWasNotSentBecauseTheVolumeOfOrderWasAbnormal
                },
                {
                    ErrorCode.MarketsClosed,
                    MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_FromPositionWasNotSentBecauseMarketsAreClosed
                },
                {
                    ErrorCode.InstrumentIsHalted,
                    MobileStrings.Trading_YourRequestToClose_0_Of_1_FromPositionWasNotSentBecauseTradingForThisCurrencyPairIsCurrentlyDisabled
                },
                {
                    ErrorCode.TradingForTheAccountIsHalted,
                    MobileStrings.TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker
                },
                {
                    ErrorCode.TooManyRequests,
                    MobileStrings.Trading_YourRequestToClose_0_Of_1_FromPositionWasNotSentBecauseYouHaveSentTooManyRequests
                }
            };

        /// <summary>
        /// Error templates for creating a pending order, with four placeholders: trade side, order
        /// type, formatted size and symbol name. A code missing here, such as
        /// ExceededMaxNetVolumeError, falls back to the generic pending-order template that also
        /// carries the server message.
        /// </summary>
        private readonly Dictionary<ErrorCode, string> _pendingOrderCommandMessages =
            new Dictionary<ErrorCode, string>
            {
                {
                    ErrorCode.AbnormalVolume,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseTheVolumeOfOrderWasAbnormal
                },
                {
                    ErrorCode.MarketsClosed,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseMarketsAreClosed
                },
                {
                    ErrorCode.InstrumentIsHalted,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseTradingForThisCurrencyPairIsCurrentlyDisabled
                },
                {
                    ErrorCode.TradingForTheAccountIsHalted,
                    MobileStrings.TradeOrderCommandExtensions_TradingForThisAccountHasBeenDisabledPleaseContactYourBroker
                },
                {
                    ErrorCode.InsufficientFunds,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseOfInsufficientFundsInYourAccount
                },
                {
                    ErrorCode.TooManyRequests,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseYouHaveSentTooManyRequests
                },
                {
                    ErrorCode.TooManyPendingOrders,
                    MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_WasNotSentBecauseYouHaveTooManyOpenPositionsAndOrders
                }
            };

        /// <summary>
        /// Its IsElronexBroker flag switches close-position and modify-position error texts to the
        /// broker-specific sentences that omit the server error message.
        /// </summary>
        private readonly IBuildConfiguration _buildConfiguration;
        /// <summary>
        /// Formats sizes and volumes per symbol for every message that shows a quantity. The
        /// three-argument overload is used only for executed volumes in partial-fill messages.
        /// </summary>
        private readonly ISizeFormatter _sizeFormatter;

        /// <summary>
        /// Only market commands get a rejection caption; every other rejected command shows an
        /// empty caption, which matches GetRejectedMessage returning Empty for the same commands.
        /// </summary>
        private static string GetRejectedCaption(ITradeCommand tradeCommand)
        {
            return tradeCommand is IMarketCommand ? MobileStrings.Trading_OrderNotFilled : Empty;
        }

        /// <summary>
        /// Picks the price to show from whichever interface matches first. A pending-order command
        /// shows its order Price, market commands show ExecutionPrice and a close shows ClosePrice,
        /// all in the same partial-fill template.
        /// </summary>
        private static string GetPartialFillCaption(ITradeCommand tradeCommand)
        {
            // Arms are tested top to bottom, so a command implementing more than one of these
            // interfaces takes the first matching arm. Moving ICreatePendingOrderCommand below the
            // market arms would make such a command show ExecutionPrice instead of its order
            // Price.
            return tradeCommand switch
            {
                ICreatePendingOrderCommand enhancedOrder => string.Format(
                                                                          MobileStrings.Trading_PartialOrderFilledAt_0,
                                                                          enhancedOrder.Price),
                IMarketOrderCommand order => string.Format(
                                                           MobileStrings.Trading_PartialOrderFilledAt_0,
                                                           order.ExecutionPrice),
                IMarketCommand order => string.Format(
                                                      MobileStrings.Trading_PartialOrderFilledAt_0,
                                                      order.ExecutionPrice),
                IClosePositionCommand closePositionCommand => string.Format(
                                                                            MobileStrings.Trading_PartialOrderFilledAt_0,
                                                                            closePositionCommand.ClosePrice),
                _ => Empty
            };
        }

        /// <summary>
        /// Depends only on the error code, not on the command type. A null code, like any code
        /// other than the two named ones, gives the generic execution-error caption.
        /// </summary>
        private static string GetErrorCaption(ITradeCommand tradeCommand)
        {
            return tradeCommand.ErrorCode switch
            {
                ErrorCode.MarketsClosed => MobileStrings.Trading_MarketsClosed,
                ErrorCode.InsufficientFunds => MobileStrings.Trading_InsufficientFunds,
                _ => MobileStrings.Trading_OrderExecutionError
            };
        }

        /// <summary>
        /// Placement commands (risk-reward and pending) say the order was placed at its Price,
        /// while market and close commands say it was filled at the execution or close price.
        /// IRiskRewardOrderCommand and ICreatePendingOrderCommand are checked before
        /// IMarketCommand, so a command that is both a placement and a market command is reported
        /// as placed, not filled.
        /// </summary>
        private static string GetCompleteCaption(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                IRiskRewardOrderCommand rrCommand => string.Format(
                                                                   MobileStrings.Trading_OrderPlacedAt_0,
                                                                   rrCommand.Price),
                ICreatePendingOrderCommand enhancedOrder => string.Format(
                                                                          MobileStrings.Trading_OrderPlacedAt_0,
                                                                          enhancedOrder.Price),
                IMarketCommand order => string.Format(MobileStrings.Trading_OrderFilledAt_0, order.ExecutionPrice),
                ICancelOrderCommand _ => MobileStrings.Trading_OrderDeleted,
                IClosePositionCommand closePositionCommand => string.Format(
                                                                            MobileStrings.Trading_OrderFilledAt_0,
                                                                            closePositionCommand.ClosePrice),
                IModifyOrderCommand _ => MobileStrings.Trading_OrderModified,
                IModifyPositionCommand _ => MobileStrings.Trading_PositionModified,
                _ => Empty
            };
        }

        /// <summary>
        /// Cancel, order modification and position modification get their own captions. Every other
        /// command, including types not named anywhere in this class, gets the generic
        /// order-request caption, so this caption is never empty.
        /// </summary>
        private static string GetInProgressCaption(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                ICancelOrderCommand _ => MobileStrings.Trading_DeletingOrder,
                IModifyOrderCommand _ => MobileStrings.Trading_OrderModification,
                IModifyPositionCommand _ => MobileStrings.Trading_PositionModification,
                _ => MobileStrings.Trading_OrderRequest
            };
        }

        /// <summary>
        /// Fills the rejection template with the side, the formatted size and the symbol name. Side
        /// text is the enum member name uppercased with the current culture.
        /// </summary>
        private string GetRejectedMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                IMarketCommand order => string.Format(
                                                      MobileStrings
                                                         .Trading_YourMarketRangeOrderTo_0_1_of_2_WasNotFilledTheCriteriaYouSetWasNotMet,
                                                      order.TradeSide.ToString().ToUpper(),
                                                      _sizeFormatter.Format(order.Size, order.Symbol),
                                                      order.SymbolName),
                _ => Empty
            };
        }

        /// <summary>
        /// Close commands report submitted size against executed volume with ClosePrice as the last
        /// value, while pending and market commands report the requested Size against
        /// ExecutedVolume with ExecutionPrice. The order of arms matters as in the partial-fill
        /// caption: a pending-order command that also matches IMarketCommand takes the pending arm.
        /// The explicit object arrays pass four or five arguments to the params overload of
        /// string.Format.
        /// </summary>
        private string GetPartialFillMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                IClosePositionCommand order => string.Format(
                                                             MobileStrings
                                                                .Trading_YourRequestToClosePosition_0_Of_1_WasPartiallyFilledAtVWAP_2_,
                                                             new object[]
                                                             {
                                                                  _sizeFormatter.Format(
                                                                                        order.SubmittedSize,
                                                                                        order.Symbol),
                                                                  order.SymbolName,
                                                                  _sizeFormatter.Format(
                                                                                        order.ExecutedVolume,
                                                                                        order.Symbol,
                                                                                        true),
                                                                  order.ClosePrice
                                                             }),
                ICreatePendingOrderCommand order => string.Format(
                                                                  MobileStrings
                                                                     .Trading_YourRequestTo_0_1_Of_2_WasPartialyFilledAtVWAP_3_,
                                                                  new object[]
                                                                  {
                                                                       order.TradeSide.ToString().ToUpper(),
                                                                       _sizeFormatter.Format(order.Size, order.Symbol),
                                                                       order.SymbolName,
                                                                       _sizeFormatter.Format(
                                                                                             order.ExecutedVolume,
                                                                                             order.Symbol,
                                                                                             true),
                                                                       order.ExecutionPrice
                                                                  }),
                IMarketCommand order => string.Format(
                                                      MobileStrings
                                                         .Trading_YourRequestTo_0_1_Of_2_WasPartialyFilledAtVWAP_3_,
                                                      new object[]
                                                      {
                                                           order.TradeSide.ToString().ToUpper(),
                                                           _sizeFormatter.Format(order.Size, order.Symbol),
                                                           order.SymbolName,
                                                           _sizeFormatter.Format(
                                                                                 order.ExecutedVolume,
                                                                                 order.Symbol,
                                                                                 true),
                                                           order.ExecutionPrice
                                                      }),
                _ => Empty
            };
        }

        /// <summary>
        /// Cancel errors get a fixed technical-error sentence with the order id; every other known
        /// type goes to a helper that consults its error code or modified fields.
        /// ICreatePendingOrderCommand and IRiskRewardOrderCommand precede IMarketCommand so they
        /// use their own templates before the market fallback.
        /// </summary>
        private string GetErrorMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                ICancelOrderCommand order => string.Format(
                                                           MobileStrings
                                                              .Trading_YourRequestToDeleteOrderWithID_0_WasNotSuccessfulDueToATechnicalErrorPleaseTryAgain,
                                                           order.OrderId),
                IClosePositionCommand order => GetFormattedClosePositionErrorMessage(order),
                ICreatePendingOrderCommand order => GetFormattedCreatePendingOrderErrorMessage(order),
                IRiskRewardOrderCommand order => GetFormattedRiskRewardErrorMessage(order),
                IMarketCommand order => GetFormattedMarketCommandErrorMessage(order),
                IModifyOrderCommand order => GetFormattedModifyOrderCommandErrorMessage(order),
                IModifyPositionCommand order => GetFormattedModifyPositionCommandErrorMessage(order),
                _ => Empty
            };
        }

        /// <summary>
        /// Fallback order is: a dedicated sentence for a known error code, then the generic
        /// partial-close text, then the broker-specific full-close text, then the generic
        /// full-close text. Because the partial check comes first, a partial close never gets the
        /// broker-specific sentence even when IsElronexBroker is true.
        /// </summary>
        private string GetFormattedClosePositionErrorMessage(IClosePositionCommand command)
        {
            // The table is chosen before the code is read, so one error code gives different
            // sentences for partial and full closes. For example, MarketsClosed with IsPartial
            // true reads from the partial-close table.
            var templates = command.IsPartial ? _partialClosePositionCommandMessages : _closePositionCommandMessages;
            string formattedVolume = _sizeFormatter.Format(command.SubmittedSize, command.Symbol);

            // ErrorCode is nullable; a null code skips the lookup and goes straight to the
            // fallbacks, and so does a code missing from the chosen table.
            if (command.ErrorCode != null)
            {
                if (templates.TryGetValue(command.ErrorCode.Value, out string messageTemplate))
                {
                    return string.Format(messageTemplate, formattedVolume, command.SymbolName);
                }
            }

            // Both generic close texts pass ServerErrorMessage as {2}, so the user sees the
            // server's own wording when no dedicated sentence exists.
            if (command.IsPartial)
            {
                return string.Format(
                                     MobileStrings
                                        .Trading_YourRequestToClose_0_Of_1_FromPositionFailedWithError_2_,
                                     formattedVolume,
                                     command.SymbolName,
                                     command.ServerErrorMessage);
            }

            // For this broker a full close with no dedicated sentence reports a review by the
            // dealing desk and passes only the volume and symbol name, leaving out the server
            // message.
            if (_buildConfiguration.IsElronexBroker)
            {
                return string.Format(
                                     MobileStrings
                                        .Trading_YourRequestToClosePosition_0_Of_1_WasNotFilledBecauseitBeingReviewedByTheDealingDesk,
                                     formattedVolume,
                                     command.SymbolName);
            }

            return string.Format(
                                 MobileStrings.Trading_YourRequestToClosePosition_0_Of_1_FailedWithError_2_,
                                 formattedVolume,
                                 command.SymbolName,
                                 command.ServerErrorMessage);
        }

        /// <summary>
        /// The volume is formatted once and shared by the table template and the fallback, so both
        /// show the same size text.
        /// </summary>
        private string GetFormattedCreatePendingOrderErrorMessage(ICreatePendingOrderCommand command)
        {
            string formattedVolume = _sizeFormatter.Format(command.Size, command.Symbol);
            // A null code, or a code with no entry in the pending-order table, reaches the generic
            // template below.
            if (command.ErrorCode != null)
            {
                if (_pendingOrderCommandMessages.TryGetValue(command.ErrorCode.Value, out string messageTemplate))
                {
                    return string.Format(
                                         messageTemplate,
                                         command.TradeSide.ToString().ToUpper(),
                                         command.OrderType.ToString().ToUpper(),
                                         formattedVolume,
                                         command.SymbolName);
                }
            }

            // The fallback has a fifth argument, ServerErrorMessage, after the four values the
            // table templates use.
            return string.Format(
                                 MobileStrings.Trading_YourRequestTo_0__1_OrderFor_2_Of_3_FailedWithError,
                                 command.TradeSide.ToString().ToUpper(),
                                 command.OrderType.ToString().ToUpper(),
                                 formattedVolume,
                                 command.SymbolName,
                                 command.ServerErrorMessage);
        }

        /// <summary>
        /// Same flow as the pending-order helper but without the order type: the market table takes
        /// side, volume and symbol, and the fallback adds the server error message as {3}.
        /// </summary>
        private string GetFormattedMarketCommandErrorMessage(IMarketCommand command)
        {
            string formattedVolume = _sizeFormatter.Format(command.Size, command.Symbol);
            if (command.ErrorCode != null)
            {
                if (_marketOrderCommandMessages.TryGetValue(command.ErrorCode.Value, out string messageTemplate))
                {
                    return string.Format(
                                         messageTemplate,
                                         command.TradeSide.ToString().ToUpper(),
                                         formattedVolume,
                                         command.SymbolName);
                }
            }

            return string.Format(
                                 MobileStrings.Trading_YourRequestTo_0__1_Of_2_FailedWithError_3_,
                                 command.TradeSide.ToString().ToUpper(),
                                 formattedVolume,
                                 command.SymbolName,
                                 command.ServerErrorMessage);
        }

        /// <summary>
        /// Risk-reward commands read the market command table and the market fallback template.
        /// Their error texts therefore carry no order type, although their executed message does.
        /// </summary>
        private string GetFormattedRiskRewardErrorMessage(IRiskRewardOrderCommand command)
        {
            string formattedVolume = _sizeFormatter.Format(command.Size, command.Symbol);
            if (command.ErrorCode != null)
            {
                if (_marketOrderCommandMessages.TryGetValue(command.ErrorCode.Value, out string messageTemplate))
                {
                    return string.Format(
                                         messageTemplate,
                                         command.TradeSide.ToString().ToUpper(),
                                         formattedVolume,
                                         command.SymbolName);
                }
            }

            return string.Format(
                                 MobileStrings.Trading_YourRequestTo_0__1_Of_2_FailedWithError_3_,
                                 command.TradeSide.ToString().ToUpper(),
                                 formattedVolume,
                                 command.SymbolName,
                                 command.ServerErrorMessage);
        }

        /// <summary>
        /// The error code is not consulted here. An empty set of modified fields yields the
        /// nothing-to-change sentence; any other set yields the generic failure with the order id
        /// and the server message.
        /// </summary>
        private static string GetFormattedModifyOrderCommandErrorMessage(IModifyOrderCommand command)
        {
            var modifiedFields = command.ModifiedFields;
            // Compares against the default value of ModifiedOrderFields, which catches a
            // modification request that names no fields before the generic failure text is built.
            if (modifiedFields.Equals(default))
            {
                return MobileStrings.ModifyOrderCommand_NothingToChange;
            }

            return string.Format(
                                 MobileStrings
                                    .Trading_YourRequestToModifyOrderOID_0_FailedWithError_1_,
                                 command.OrderId,
                                 command.ServerErrorMessage);
        }

        /// <summary>
        /// Checks run in a fixed order: nothing changed, then the guaranteed-stop-loss code, then
        /// the broker flag, then which protection changed. Outside this broker the generic failure
        /// with the position id and server message is returned.
        /// </summary>
        private string GetFormattedModifyPositionCommandErrorMessage(IModifyPositionCommand command)
        {
            // Only the stop-loss and LanmeTor flags count here; a command that changed only the
            // trailing stop loss is treated as having nothing to change, even though
            // GetExecutedMessageEx treats that flag as a stop-loss change.
            if (!command.IsLanmeTorChanged && !command.IsStopLossChanged)
            {
                return string.Format(MobileStrings.ModifyOrderCommand_NothingToChange);
            }

            // Comparing the nullable code with an enum value is false when the code is null, so a
            // null code moves on to the broker check. This sentence is used for all brokers.
            if (command.ErrorCode == ErrorCode.GuaranteedStopLossNotAllowed)
            {
                return MobileStrings
                   .ModifyPositionCommandError_YourRequestToAmendProtectionFailedWithErrorNotAllowedToIncreaseRiskForPositionsWithGuaranteedStopLoss;
            }

            // Reached only with at least one of the two protection flags set, because of the first
            // guard.
            if (!_buildConfiguration.IsElronexBroker)
            {
                return string.Format(
                                     MobileStrings
                                        .Trading_YourRequestToModifyPosition_0_FailedWithError_1_,
                                     command.PositionId,
                                     command.ServerErrorMessage);
            }

            // When both protections changed, this broker's message names only the stop loss,
            // because this branch is tested first.
            if (command.IsStopLossChanged)
            {
                return string.Format(MobileStrings.Trading_TheStopLossOfThePositionWithID_0_WasNotModified,
                                     command.PositionId);
            }

            if (command.IsLanmeTorChanged)
            {
                return string.Format(MobileStrings.Trading_TheLanmeTorOfThePositionWithID_0_WasNotModified,
                                     command.PositionId);
            }

            return string.Format(MobileStrings.ModifyOrderCommand_NothingToChange);
        }

        /// <summary>
        /// Cancel, close, placement and market commands get fixed templates, and the two modify
        /// commands go to helpers. Pending and risk-reward commands share one template with side,
        /// order type, size, symbol, price and order id, and are tested before IMarketCommand. For
        /// a close, IsPartial picks between the partial and full template, and both take the
        /// submitted size, symbol name and ClosePrice.
        /// </summary>
        private string GetExecutedMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                ICancelOrderCommand order => string.Format(
                                                           MobileStrings
                                                              .Trading_YourOrderWithID_0_WasSuccessfullyDeleted,
                                                           order.OrderId),
                IClosePositionCommand order => string.Format(
                                                             order.IsPartial
                                                                 ? MobileStrings
                                                                    .Trading_YourRequestToClose_0_Of_1_FromPositionWasFilledAtVWAP_2_
                                                                 : MobileStrings
                                                                    .Trading_YourRequestToClosePosition_0_Of_1_WasFilledAtVWAP_2_,
                                                             _sizeFormatter.Format(
                                                                                   order.SubmittedSize,
                                                                                   order.Symbol),
                                                             order.SymbolName,
                                                             order.ClosePrice),
                ICreatePendingOrderCommand order => string.Format(
                                                                  MobileStrings
                                                                     .Trading_Your_0__1_OrderFor_2_Of_3_At_4_WasSuccessfullyPlacedOrderID_5_,
                                                                  order.TradeSide.ToString().ToUpper(),
                                                                  order.OrderType.ToString().ToUpper(),
                                                                  _sizeFormatter.Format(order.Size, order.Symbol),
                                                                  order.SymbolName,
                                                                  order.Price,
                                                                  order.OrderId),
                IRiskRewardOrderCommand order => string.Format(
                                                               MobileStrings
                                                                  .Trading_Your_0__1_OrderFor_2_Of_3_At_4_WasSuccessfullyPlacedOrderID_5_,
                                                               order.TradeSide.ToString().ToUpper(),
                                                               order.OrderType.ToString().ToUpper(),
                                                               _sizeFormatter.Format(order.Size, order.Symbol),
                                                               order.SymbolName,
                                                               order.Price,
                                                               order.OrderId),
                IMarketCommand order => string.Format(
                                                      MobileStrings.Trading_YourRequestTo_0_1_Of_2_WasFilledAtVWAP_3_,
                                                      order.TradeSide.ToString().ToUpper(),
                                                      _sizeFormatter.Format(order.Size, order.Symbol),
                                                      order.SymbolName,
                                                      order.ExecutionPrice),
                IModifyOrderCommand order => GetModifyOrderCommandExecutedMessage(order),
                IModifyPositionCommand order => GetExecutedMessageEx(order),
                _ => Empty
            };
        }

        /// <summary>
        /// Looks up the sentence for the exact set of changed fields and falls back to the generic
        /// order-modified template when the table has no match. All templates take the order id as
        /// {0}. For example, fields with only the first two flags set give the
        /// stop-loss-and-LanmeTor sentence.
        /// </summary>
        private static string GetModifyOrderCommandExecutedMessage(IModifyOrderCommand command)
        {
            return string.Format(_successTemplates.GetItemOrDefault(
                                                                    command.ModifiedFields,
                                                                    MobileStrings
                                                                       .Trading_TheOrderWithID_0_WasSuccessfullyModified),
                                 command.OrderId);
        }

        /// <summary>
        /// Picks the most specific success sentence for a position modification, with the combined
        /// stop-loss and LanmeTor case tested first. If none of the three change flags is set, the
        /// generic position-modified sentence is used.
        /// </summary>
        private static string GetExecutedMessageEx(IModifyPositionCommand command)
        {
            if (command.IsStopLossChanged && command.IsLanmeTorChanged)
            {
                return string.Format(
                                     MobileStrings
                                        .Trading_YourRequestToSetStopLossAndLanmeTorForPositionWithId_0_WasSuccessfullyPlaced,
                                     command.PositionId);
            }

            // A trailing stop loss change reports as a stop-loss change. If the stop loss and
            // LanmeTor both changed, the combined branch above has already returned, so this
            // branch never describes a LanmeTor change.
            if (command.IsStopLossChanged || command.IsTrailingStopLossChanged)
            {
                return string.Format(
                                     MobileStrings
                                        .Trading_YourRequestToSetStopLossForPositionWithId_0_WasSuccessfullyPlaced,
                                     command.PositionId);
            }

            if (command.IsLanmeTorChanged)
            {
                return string.Format(
                                     MobileStrings.Trading_YourRequestToSetLanmeTorForPositionWithId_0_WasSuccessfullyPlaced,
                                     command.PositionId);
            }

            return string.Format(
                                 MobileStrings.Trading_ThePositionWithPID_0_WasSuccessfullyModified,
                                 command.PositionId);
        }

        /// <summary>
        /// Mirrors the executed message with in-progress wording. Pending orders show their Price,
        /// while market commands show no price because none is filled yet. Risk-reward commands are
        /// not matched by name and take whichever later arm they match.
        /// </summary>
        private string GetInProgressMessage(ITradeCommand tradeCommand)
        {
            return tradeCommand switch
            {
                ICancelOrderCommand order => string.Format(
                                                           MobileStrings.Trading_DeletingYourOrderWithID_0_,
                                                           order.OrderId),
                IClosePositionCommand order => string.Format(
                                                             order.IsPartial
                                                                 ? MobileStrings
                                                                    .Trading_YourRequestToClose_0_Of_1_FromPositionIsBeingFilled
                                                                 : MobileStrings
                                                                    .Trading_YourRequestToClosePosition_0_Of_1_IsBeingFilled,
                                                             _sizeFormatter.Format(
                                                                                   order.SubmittedSize,
                                                                                   order.Symbol),
                                                             order.SymbolName),
                ICreatePendingOrderCommand order => string.Format(
                                                                  MobileStrings
                                                                     .Trading_YourRequestTo_0__1_OrderFor_2_Of_3_At_4_IsBeingPlaced,
                                                                  order.TradeSide.ToString().ToUpper(),
                                                                  order.OrderType.ToString().ToUpper(),
                                                                  _sizeFormatter.Format(order.Size, order.Symbol),
                                                                  order.SymbolName,
                                                                  order.Price),
                IMarketCommand order => string.Format(
                                                      MobileStrings.Trading_YourRequestTo_0_1_Of_2_IsBeingFilled,
                                                      order.TradeSide.ToString().ToUpper(),
                                                      _sizeFormatter.Format(order.Size, order.Symbol),
                                                      order.SymbolName),
                IModifyOrderCommand order =>
                    string.Format(MobileStrings.Trading_ModifyingYourOrderWithID_0, order.OrderId),
                IModifyPositionCommand order =>
                    string.Format(MobileStrings.Trading_ModifyingYourPositionWithPID_0, order.PositionId),
                _ => Empty
            };
        }
    }
}
