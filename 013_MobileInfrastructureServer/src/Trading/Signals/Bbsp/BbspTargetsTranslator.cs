using System;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.Trading.Signals;
using Mobile.Domain.Trading.Signals.Bbsp;

namespace Mobile.Infrastructure.Server.Trading.Signals.Bbsp
{
    [Export(typeof(IBbspTargetsTranslator))]
    public class BbspTargetsTranslator : IBbspTargetsTranslator
    {
        public IBbspTargetData ToDomain(ProtoCIDBbsp proto)
        {
            TargetDirection direction = proto.Directional.ToDomain();
            TargetTerm term = proto.Term.ToDomain();
            // Convert.FromBase64String throws FormatException on text that is not valid Base64.
            byte[] image = Convert.FromBase64String(proto.Image);
            
            // Arguments are positional, so their order must match the BbspTargetData constructor.
            // Unset rating, targets, resistances, supports, pivot and entry become null, and an
            // unset DescriptionUpdate becomes null. An unset confirmation level is different: it
            // becomes -1m, not null.
            return new BbspTargetData(
                proto.Id,
                proto.IdOriginal,
                proto.Title,
                proto.Date,
                proto.Description,
                direction,
                term,
                proto.ShouldSerializeRating()
                    ? ConvertRating(proto.Rating)
                    : default(BbspTargetRating?),
                proto.ShouldSerializeConfirmationLevel()
                    ? (decimal)proto.ConfirmationLevel
                    : -1m,
                proto.ShouldSerializeTarget()
                    ? (decimal)proto.Target
                    : default(decimal?),
                proto.ShouldSerializeTargetAlt()
                    ? (decimal)proto.TargetAlt
                    : default(decimal?),
                proto.ShouldSerializeTargetMin()
                    ? (decimal)proto.TargetMin
                    : default(decimal?),
                proto.ShouldSerializeTargetMax()
                    ? (decimal)proto.TargetMax
                    : default(decimal?),
                proto.Symbol,
                proto.ShouldSerializeResist()
                    ? (decimal)proto.Resist
                    : default(decimal?),
                proto.ShouldSerializeResist2()
                    ? (decimal)proto.Resist2
                    : default(decimal?),
                proto.ShouldSerializeResist3()
                    ? (decimal)proto.Resist3
                    : default(decimal?),
                proto.ShouldSerializeSupport()
                    ? (decimal)proto.Support
                    : default(decimal?),
                proto.ShouldSerializeSupport2()
                    ? (decimal)proto.Support2
                    : default(decimal?),
                proto.ShouldSerializeSupport3()
                    ? (decimal)proto.Support3
                    : default(decimal?),
                proto.ShouldSerializePivot()
                    ? (decimal)proto.Pivot
                    : default(decimal?),
                proto.ShouldSerializeEntry()
                    ? (decimal)proto.Entry
                    : default(decimal?),
                image,
                proto.Format.ToDomain(),
                proto.ShouldSerializeDescriptionUpdate() ? proto.DescriptionUpdate : null);
        }

        /// <summary>
        /// Counts stars in the rating text: "*" gives Star, "**" DoubleStar and "***" TripleStar.
        /// Any other text, such as "****", throws ArgumentOutOfRangeException with the value in the
        /// message.
        /// </summary>
        private static BbspTargetRating ConvertRating(string rating)
        {
            switch (rating)
            {
                case "*":
                    return BbspTargetRating.Star;
                case "**":
                    return BbspTargetRating.DoubleStar;
                case "***":
                    return BbspTargetRating.TripleStar;
                default:
                    throw new ArgumentOutOfRangeException(nameof(rating), rating, "Unknown bbsp rating: " + rating);
            }
        }
    }
}
