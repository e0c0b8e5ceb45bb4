/*
 * Supplies UTF-8 encoding and a multipart boundary for form uploads. The boundary is built from
 * the current clock ticks in hex and is created once per instance on first read.
 */
using System;
using System.Text;
using Core.Container;

namespace Mobile.Infrastructure.Http
{
    [Export(typeof(IHttpRequestParameters))]
    public class HttpRequestParameters : IHttpRequestParameters
    {
        private static readonly Encoding _encoding = Encoding.UTF8;

        private string _boundary;
        private byte[] _boundaryBytes;

        public Encoding Encoding => _encoding;

        public string Boundary => _boundary ?? (_boundary = CreateBoundary());

        public byte[] BoundaryBytes => _boundaryBytes ?? (_boundaryBytes = GetBoundaryBytes());

        private static string CreateBoundary()
        {
            return "----------------------------" + DateTime.Now.Ticks.ToString("x");
        }

        private byte[] GetBoundaryBytes()
        {
            // Wraps the boundary as a delimiter line of CRLF, two dashes, boundary, CRLF, and is
            // cached like the boundary.
            return _encoding.GetBytes("\r\n--" + Boundary + "\r\n");
        }
    }
}
