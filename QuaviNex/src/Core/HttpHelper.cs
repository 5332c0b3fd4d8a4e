using System;
using System.IO;
using System.Net;
using System.Text;

namespace QuaviNex.Core
{
    /// <summary>
    /// Posts a body to a URL and gives back the reply text.
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// Posts postData to url and returns the reply text, or null when the post fails.
        /// </summary>
        /// <param name="url">address to post to</param>
        /// <param name="postData">body text</param>
        /// <param name="isJson">true: the body is JSON; false: a form</param>
        /// <param name="encoding">encoding of body and reply; null for UTF-8</param>
        public static string PostDataGetHtml(string url, string postData, bool isJson, Encoding encoding)
        {
            HttpWebRequest request = null;
            bool isDone = false;
            try
            {
                if (encoding == null)
                {
                    encoding = Encoding.UTF8;
                }
                byte[] data = encoding.GetBytes(postData);
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = (isJson ? "application/json" : "application/x-www-form-urlencoded") + ";charset=" + encoding.WebName;
                request.ContentLength = data.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                {
                    string html = reader.ReadToEnd();
                    isDone = true;
                    return html;
                }
            }
            catch (Exception ex)
            {
                QuaviNex.Log.LogHelper.WriteInfoLog(typeof(HttpHelper), "PostDataGetHtml(" + url + ") failed: " + ex.Message);
                return null;
            }
            finally
            {
                // A post cut short (the calling thread aborted, an error) gives its connection back.
                if (!isDone && request != null)
                {
                    request.Abort();
                }
            }
        }
    }
}
