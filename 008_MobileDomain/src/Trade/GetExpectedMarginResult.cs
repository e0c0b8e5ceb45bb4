/*
 * Wraps an ExpectedMargin with a success flag. The failure factory stores the struct's default
 * value, so the size and margins mean something only when the result succeeded.
 */
using Mobile.Domain.Promises;

namespace Mobile.Domain.Trade
{
    public class GetExpectedMarginResult : PromiseResult
    {
        public GetExpectedMarginResult(bool succeed, ExpectedMargin expectedMargin)
            : base(succeed)
        {
            ExpectedMargin = expectedMargin;
        }

        public ExpectedMargin ExpectedMargin { get; }

        public static GetExpectedMarginResult CreateSuccess(ExpectedMargin expectedMargin) => new GetExpectedMarginResult(true, expectedMargin);

        public static GetExpectedMarginResult CreateFailure() => new GetExpectedMarginResult(false, default);
    }
}
