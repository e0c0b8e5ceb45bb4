/*
 * Outcome of an OAuth URL request: the constructor used sets Succeed, and Url is null on failure
 * while Error is null on success.
 */
namespace Mobile.Domain.CId.Configurations
{
    public sealed class GetOAuthUrlActionResult
    {
        public GetOAuthUrlActionResult(string url)
        {
            Url = url;
            Succeed = true;
        }

        public GetOAuthUrlActionResult(GetOAuthUrlActionError error)
        {
            Error = error;
            Succeed = false;
        }

        public GetOAuthUrlActionError? Error { get; }

        public string Url { get; }

        public bool Succeed { get; }
    }
}
