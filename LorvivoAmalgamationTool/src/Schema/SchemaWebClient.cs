/*
 * A WebClient that makes downloads conditional: each HTTP request carries the local copy's time as
 * If-Modified-Since. Each HTTP response's Last-Modified time and status code are kept for the
 * caller. SchemaManager reads RemoteDateTime after a download to stamp the cached file.
 */
using System;
using System.Net;

namespace Lorvivo.AmalgamationTool.Schema
{
    class SchemaWebClient : WebClient
    {
        readonly DateTime _localDateTime;
        DateTime _remoteDateTime;
        HttpStatusCode _remoteStatusCode;

        public SchemaWebClient(DateTime localDateTime)
        {
            _localDateTime = localDateTime;
        }

        public DateTime LocalDateTime { get { return _localDateTime; } }
        public DateTime RemoteDateTime { get { return _remoteDateTime; } }

        public HttpStatusCode RemoteStatusCode { get { return _remoteStatusCode; } }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            HttpWebRequest httpWebRequest = request as HttpWebRequest;
            if (httpWebRequest != null)
            {
                // Only HTTP requests get the header; other request types pass through unchanged.
                httpWebRequest.IfModifiedSince = _localDateTime;
            }

            return request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            // When the server answers 304, the base call throws a WebException, so these fields
            // are not updated for that request.
            WebResponse response = base.GetWebResponse(request);
            HttpWebResponse httpWebResponse = response as HttpWebResponse;

            if (httpWebResponse != null)
            {
                _remoteDateTime = httpWebResponse.LastModified;
                _remoteStatusCode = httpWebResponse.StatusCode;
            }

            return response;
        }
    }
}
