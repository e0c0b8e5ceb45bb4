/*
 * Describes one position update, optionally with its closing deal, and which fields changed. The
 * flags default to None; Position.Update returns a value of the same flag type.
 */
namespace Mobile.Domain.Trading.Positions
{
    public class PositionUpdatedArgs
    {
        public PositionUpdatedArgs(IPosition position, IClosingDealDetails closingDealDetails, PositionUpdatedFieldsEnum updatedFieldsEnum = PositionUpdatedFieldsEnum.None)
        {
            UpdatedFieldsEnum = updatedFieldsEnum;
            Position = position;
            ClosingDealDetails = closingDealDetails;
        }

        public IPosition Position { get; }
        public IClosingDealDetails ClosingDealDetails { get; }
        public PositionUpdatedFieldsEnum UpdatedFieldsEnum { get; }
    }
}
