/*
 * Outcome of a URL request: the constructor used sets Succeed, and Url is null on failure while
 * Error is null on success.
 */
namespace Mobile.Domain.CId.Configurations
{
    public sealed class GetUrlActionResult
    {
        public GetUrlActionResult(string url)
        {
            Url = url;
            Succeed = true;
        }

        public GetUrlActionResult(GetUrlActionError error)
        {
            Error = error;
            Succeed = false;
        }

        public GetUrlActionError? Error { get; }

        public string Url { get; }

        public bool Succeed { get; }
    }
}
