/*
 * Wraps an operation outcome and an optional response object, deriving a success flag from whether
 * the outcome equals OperationResult.Ok.
 */
using NotNull = System.Diagnostics.CodeAnalysis.NotNullAttribute;
using Object = System.Object;

namespace Mobile.Domain.Connection
{
    public sealed class OperationResultArgs : IResultWithResponse
    {
        public OperationResultArgs(OperationResult operationResult, object response = null)
        {
            OperationResult = operationResult;
            Response = response;
            // Succeed is computed once here from the obsolete property, so the flag is fixed at
            // construction and any non-Ok result counts as failure.
            Succeed = OperationResult == OperationResult.Ok;
        }

        /// <summary>
        /// Ambiguous. Use Response property instead.
        /// </summary>
        [System.Obsolete("Ambiguous. Use Response property instead.")]
        public OperationResult OperationResult { get; }
        public bool Succeed { get; }
        public object Response { get; }
    }
}
