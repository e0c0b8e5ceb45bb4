/*
 * Maps a profit to Positive, Negative or Zero, treating null as Zero;
 * Position.UpdateCalculatedValues uses it for NetProfitSign. Example: -0.01 gives Negative.
 */
namespace Mobile.Domain.Trading.Positions
{
    public static class ProfitSignFactoryExtensions
    {
        public static ProfitSign ToProfitSign(this decimal? value)
        {
            return value.HasValue ? value.Value.ToProfitSign() : ProfitSign.Zero;
        }

        public static ProfitSign ToProfitSign(this decimal value)
        {
            if (value > 0)
                return ProfitSign.Positive;

            return value != 0 ? ProfitSign.Negative : ProfitSign.Zero;
        }
    }
}
