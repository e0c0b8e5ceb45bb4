/*
 * Record of one Bbsp target: its direction, term and optional rating, price levels such as
 * targets, resistances, supports, pivot and entry, and image bytes with their format and text.
 */
using System;

namespace Mobile.Domain.Trading.Signals.Bbsp;

public record BbspTargetData(long Id, long OriginalId, string? Title, string Date, string? Description, TargetDirection Direction,
                TargetTerm Term, BbspTargetRating? Rating, decimal? ConfirmationLevel, decimal? Target, decimal? TargetAlt,
                decimal? TargetMin, decimal? TargetMax, string? SymbolAlias, decimal? Resist, decimal? Resist2, decimal? Resist3,
                decimal? Support, decimal? Support2, decimal? Support3, decimal? Pivot, decimal? Entry, byte[] ImageData,
                BbspTargetImageFormat ImageFormat, String? DescriptionUpdate) : IBbspTargetData
{
}
