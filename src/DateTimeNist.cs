/*
 * Fetches the current time from a web time service with a blocking HTTP GET and returns it as
 * local time. The numeric time attribute is pulled out of the response text, scaled, and added to
 * the 1970 epoch. On a web or number-format failure the error is logged and DateTime.MinValue is
 * returned, so callers must test for that value.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;

public class DateTimeNist
{
    // 時刻を問い合わせるURL
    public static string Url = "http://nist.time.gov/actualtime.cgi?lzbc=siqm9b";

     // インターネット上の時刻を取得する
    public static DateTime Now
    {
        get
        {
            // MinValue stays the result whenever no time is parsed, including when the status is
            // not 200.
            DateTime utcTime = DateTime.MinValue;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(
                                  Url);

            req.Method = "GET";
            req.Accept = "text/html, application/xhtml+xml, */*";
            req.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
            req.ContentType = "application/x-www-form-urlencoded";
            // With the no-cache policy, each read reaches the server instead of returning a stored
            // response.
            req.CachePolicy = new System.Net.Cache.RequestCachePolicy(
                            System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
            // Timeout is in milliseconds; GetResponse blocks the calling thread for up to this
            // long.
            req.Timeout = 5000;  //タイムアウトを5秒に設定

            try
            {

                // サーバーからの応答を受信するためのHttpWebResponse
                using HttpWebResponse res = (HttpWebResponse)req.GetResponse();

                // サーバーからの応答が 200 'OK' ならば
                if (res.StatusCode == HttpStatusCode.OK)
                {
                    // 応答ストリームの取得
                    using StreamReader resST = new StreamReader(res.GetResponseStream());
                    // 応答ストリームから応答を文字列に取得する
                    string svrResHTML = resST.ReadToEnd();

                    // time属性内の文字列を取得する
                    string re_time = Regex.Match(svrResHTML, @"(?<=\btime="")[^""]*").Value;

                    // timeの値が記録されているmillisecondsを取得する
                    // 1/1000をかけているのはマイクロ秒対策
                    double now = Convert.ToInt64(re_time) / 1000.0;

                    // Dividing by 1000 turns the microsecond count into milliseconds; for example,
                    // 1,500,000,000,000,000 becomes 1,500,000,000,000 ms added to this epoch.
                    DateTime sT = new System.DateTime(1970, 1, 1);
                    sT = sT.AddMilliseconds(now);     // 1970年からtimeの値までの時間を取得
                    utcTime = sT.ToLocalTime();       // GMT時間(World Time)をローカル時間に変換
                }
            }
            catch (WebException webEx)
            {
                // On a timeout, the response URI and status are logged when a response exists;
                // other web failures log only the message.
                if (webEx.Status == WebExceptionStatus.Timeout)
                {
                    HttpWebResponse errRes = (HttpWebResponse)webEx.Response;

                    if (errRes != null)
                    {
                        Debug.Log("errres.ResponseUri" + errRes.ResponseUri);
                        Debug.Log(errRes.StatusCode + ":" + errRes.StatusDescription);
                    }
                    else
                    {
                        Debug.Log("errres.ResponseUri" + webEx.Message);
                    }

                }
                else
                {
                    Debug.Log("errres.ResponseUri" + webEx.Message);
                }
            }
            // time属性が無い応答は、時刻が取れなかったものとして扱う
            catch (FormatException formatEx)
            {
                Debug.Log("errres.ResponseUri" + formatEx.Message);
            }
            return utcTime;
        }
    }
}
