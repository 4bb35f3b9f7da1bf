using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;
using System.IO;
using System.Text;
using SOLMEREN.Lib;

namespace SOLMEREN.Lib
{
    public class NetUtil
    {

        public delegate void HttpCallBack(string text);

        /// <summary>
        /// Blocks the calling thread until the response arrives or the 5000 ms timeout passes. A
        /// timeout or HTTP failure surfaces as a WebException thrown to the caller. The body is
        /// decoded as UTF-8.
        /// </summary>
        public static string HttpGetSystem(string url)
        {
            HttpWebRequest r = (HttpWebRequest)WebRequest.Create(url);
            r.Method = "GET";
            r.Timeout = 5000;
            using (WebResponse response = r.GetResponse())
            {
                //返回内容
                Stream stream = response.GetResponseStream();
                StreamReader sr = new StreamReader(stream, Encoding.UTF8);
                string myString = sr.ReadToEnd();
                return myString;
            }

        }

        public static IEnumerator HttpGet(string url, HttpCallBack callback)
        {
            WWW w = new WWW(url);
            // Suspends the coroutine until the download finishes. Only after that are error and
            // text read.
            yield return w;
            if (w.error != null)
            {
                callback("error="+w.error);
            }
            else
            {
                string retData = w.text;
                callback(retData);
            }
        }

        public static IEnumerator HttpPost(string url, Dictionary<string, string> dic, HttpCallBack callback)
        {
            WWWForm form = new WWWForm();
            // A null dictionary still sends a POST, just with an empty form.
            if (dic != null)
            {
                foreach (string key in dic.Keys)
                {
                    form.AddField(key, dic[key]);
                }
            }
            WWW w = new WWW(url, form);
            yield return w;

            if (w.error != null)
            {
                callback("error="+w.error);
            }
            else
            {
                string retData = w.text;
                callback(retData);
            }
        }
       
    }
}
