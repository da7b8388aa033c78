/*
 * Holds one upload's HttpWebRequest, its MsgInfo and the response callback together, so
 * HttpRequestUtil can pass them as a single async state object from starting the request to
 * handling its response. All three values are fixed at construction.
 */
using System.Net;

namespace com.velvadex.sdk.bilog.UploadLogLib
{
    class HttpHandler
    {
        private MsgInfo info;

        private HttpWebRequest httpRequest;

        private HttpResponseCallback httpResponseCallback;

        public HttpHandler(HttpWebRequest httpRequest, MsgInfo info, HttpResponseCallback httpResponseCallback)
        {
            this.httpRequest = httpRequest;
            this.info = info;
            this.httpResponseCallback = httpResponseCallback;
        }

        public MsgInfo Info
        {
            get { return info; }
        }

        public HttpWebRequest HttpRequest
        {
            get { return httpRequest; }
        }

        public HttpResponseCallback ResponseCallback
        {
            get { return httpResponseCallback; }
        }
    }
}
