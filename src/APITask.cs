/*
 * Sends HTTP requests from a Unity object that outlives scene loads and hands each parsed JSON
 * reply to the caller's callback. Post and Get pack their arguments into a SendAPI and start the
 * matching coroutine by its string name, so renaming _Post or _Get breaks them without a compile
 * error. Each coroutine checks reachability, builds key=value& pairs, waits on a WWW request, then
 * deserializes the text with MiniJSON. Failures reach the same callback as a dictionary whose only
 * key is "error", so callers must check for that key.
 */
using UnityEngine;
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;

/*
 * API Request 처리
 * 
 * Post: 서버에 Post 방식으로 요청하고, 리턴받기 
 * Get: 서버에 Get 방식으로 요청하고, 리턴받기
 */
public class APITask : MonoBehaviour
{
    // 요청에 대한 정보 
    public class SendAPI
    {
        /// <summary>
        /// Target URL; for Get the query pairs are appended straight onto it.
        /// </summary>
        public string api;
        public Dictionary<string, string> param;   // 보낼 값 
        public Action<IDictionary> result;          // 결과값 
    }

    //------------------------------
    // Post 방식으로 요청하기 
    // api: 요청할 API 주소
    // param: 보낼 값 
    // result: 리턴 결과 
    //------------------------------
    public void Post(string api, Dictionary<string, string> param, Action<IDictionary> result)
    {
        SendAPI sendapi = new SendAPI();
        sendapi.api = api;
        sendapi.param = param;
        sendapi.result = result;

        StartCoroutine("_Post", sendapi);
    }
    public IEnumerator _Post(SendAPI sendAPI)
    {
        // When offline, the callback gets an error dictionary and the coroutine ends without
        // sending anything.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Error("It is not connected to the Internet", sendAPI.result);
            yield return new WaitForSeconds(0f);
            yield break;
        }

        Logger.Log(">>> post send api " + sendAPI.api);
        string param = string.Empty;
        if (sendAPI.param != null)
        {
            foreach (string key in sendAPI.param.Keys)
            {
                // Only values are escaped, and every pair ends with '&', so a dictionary holding
                // id=7 and n=2 yields id=7&n=2& with a trailing ampersand, in the dictionary's key
                // order.
                param += string.Format("{0}={1}&", key, WWW.EscapeURL(sendAPI.param[key]));                
            }
        }
        // Passing this byte array as post data makes WWW send a POST even when the body is empty.
        Byte[] data = System.Text.Encoding.ASCII.GetBytes(param);

        WWW www = new WWW(sendAPI.api, data);
        yield return www;

        string resultString = www.text;
        if (resultString != null)
        {
            IDictionary json = Json.Deserialize(resultString) as IDictionary;
            // A reply that parses to an array, a number or nothing fails the cast and is reported
            // as null json; with no callback, a reply goes unreported.
            if (sendAPI.result != null)
            {
                if (json == null)
                    Error("response json is null", sendAPI.result);
                else
                    sendAPI.result(json);
            }                
        }
        else
            Error("Response is null", sendAPI.result);
    }

    //-------------------------------------
    // Get 방식으로 요청하기
    // api: 요청할 API 주소
    // param: 보낼 값
    // result: 리턴 결과
    //-------------------------------------
    public void Get(string api, Dictionary<string, string> param, Action<IDictionary> result)
    {
        SendAPI sendapi = new SendAPI();
        sendapi.api = api;
        sendapi.param = param;
        sendapi.result = result;

        StartCoroutine("_Get", sendapi);
    }
    public IEnumerator _Get(SendAPI sendAPI)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Error("It is not connected to the Internet", sendAPI.result);
            yield return new WaitForSeconds(0f);
            yield break;
        }

        if (sendAPI.param != null)
        {
            foreach (string key in sendAPI.param.Keys)
            {
                // No '?' is inserted, so api must already end in '?' or '&'; the field itself
                // changes, so the log below shows the full URL.
                sendAPI.api += string.Format("{0}={1}&", key, WWW.EscapeURL(sendAPI.param[key]));
            }
        }
       

        WWW www = new WWW(sendAPI.api);

        Logger.Log(">>> send api " + sendAPI.api);

        yield return www;

        string resultString = www.text;
        if (resultString != null)
        {
            IDictionary json = Json.Deserialize(resultString) as IDictionary;
            if (sendAPI.result != null)
            {
                if (json == null)
                    Error("response json is null", sendAPI.result);
                else
                {
                    Logger.Log(">>> send api result ok");
                    sendAPI.result(json);
                }
            }
        }
        else
            Error("Response is null", sendAPI.result);
    }

    void Error(string message, Action<IDictionary> result)
    {
        // A one-entry dictionary lets errors travel through the same IDictionary callback as
        // successful replies.
        IDictionary errorResult = new Dictionary<string, string>();
        errorResult.Add("error", message);
        if (result != null)
            result(errorResult);
    }

    void Awake()
    {
        // Keeps this object alive across scene loads so requests already running are not cut off.
        DontDestroyOnLoad(gameObject);
    }
}
