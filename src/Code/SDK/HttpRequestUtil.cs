/*
 * Sends a MsgInfo as serverId, gameId and msg fields over HTTP asynchronously and reports the
 * status code to the caller's HttpResponseCallback. POST writes the fields as a form body once the
 * request stream is ready, then waits for the response. GET puts the fields in the query string
 * and waits for the response directly. Both routes end in onHttpResponse, with an HttpHandler
 * carrying the request, message and callback between the async steps.
 */
using System;
using System.Net;
using System.IO;


namespace com.velvadex.sdk.bilog.UploadLogLib
{
    public class HttpRequestUtil
    {
        public HttpRequestUtil()
        {
        }

        public static void callHttpPost(string url, MsgInfo info, HttpResponseCallback onResponse)
        {
            HttpWebRequest req = getRequest(url);
            req.Method = "POST";
            req.BeginGetRequestStream(new AsyncCallback(onHttpPostRequest), new HttpHandler(req, info, onResponse));
        }

        public static void callHttpGet(string url, MsgInfo info, HttpResponseCallback onResponse)
        {
            // serverId is fixed at 1. gameId and msg are percent-escaped, and concatenating with
            // "" turns a null value into empty text before escaping.
            string param = "?serverId=1&gameId=" + Uri.EscapeDataString("" + info.GameId) + "&msg=" + Uri.EscapeDataString("" + info.MsgVal);
            HttpWebRequest req = getRequest(url + param);
            req.Method = "GET";
            req.BeginGetResponse(new AsyncCallback(onHttpResponse), new HttpHandler(req, info, onResponse));
        }

        private static HttpWebRequest getRequest(string url)
        {
            HttpWebRequest req = WebRequest.Create(url) as HttpWebRequest;
            return req;
        }

        private static void onHttpResponse(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                HttpHandler handler = result.AsyncState as HttpHandler;
                HttpWebResponse response;
                try
                {
                    response = handler.HttpRequest.EndGetResponse(result) as HttpWebResponse;
                }
                catch (WebException e)
                {
                    // On WebException, any error response is closed and the callback is not
                    // invoked, so a failed send reports nothing to the caller.
                    if (e.Response != null)
                    {
                        e.Response.Close();
                    }
                    return;
                }
                handler.ResponseCallback(response.StatusCode, handler.Info);
                response.Close();
            }
        }

        private static void onHttpPostRequest(IAsyncResult result)
        {
            if (result.IsCompleted)
            {
                HttpHandler handler = result.AsyncState as HttpHandler;
                //String serverId, String gameId, String msg

                StreamWriter writer = new StreamWriter(handler.HttpRequest.EndGetRequestStream(result));
                // Same fields and escaping as the GET query string. Closing the writer completes
                // the body before BeginGetResponse starts the response step.
                writer.Write("serverId=1");
                writer.Write("&gameId=" + Uri.EscapeDataString("" + handler.Info.GameId));
                writer.Write("&msg=" + Uri.EscapeDataString("" + handler.Info.MsgVal));
                writer.Close();
                handler.HttpRequest.BeginGetResponse(new AsyncCallback(onHttpResponse), handler);
            }
        }
    }
}
