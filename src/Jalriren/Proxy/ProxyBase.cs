/*
 * The shared request path for proxies: Post runs a coroutine on App.Instance, then hands the
 * parsed reply to onSuccess or shows an error dialog whose closing runs onError.
 */
using Jalriren.Core;
using LitJson;
using System;
using System.Collections;
using UnityEngine;

namespace Jalriren.Proxy
{
    public abstract class ProxyBase
    {
        protected void Post(string path, WWWForm form, Action<JsonData> onSuccess, Action onError = null)
        {
            // A null form becomes an empty one, so the WWW constructor always receives a form.
            App.Instance.StartCoroutine(Send(path, form ?? new WWWForm(), onSuccess, onError));
        }

        private IEnumerator Send(string path, WWWForm form, Action<JsonData> onSuccess, Action onError)
        {
            var www = new WWW(ServerConfig.Instance.apiHost + path, form);
            yield return www;

            if (www.error == null)
            {
                onSuccess(JsonMapper.ToObject(www.text));
            }
            else
            {
                // An empty body falls back to the transport error; otherwise the body must be JSON
                // with a string "error" field.
                var message = string.IsNullOrEmpty(www.text) ? www.error : (string)JsonMapper.ToObject(www.text)["error"];
                WindowManager.OpenWithModal(ConfirmWindow.Build("エラー", message, onError, "閉じる"), true);
            }
        }

        protected static T To<T>(JsonData json)
        {
            // The subtree is round-tripped through text to map it onto T, and null gives
            // default(T).
            return json == null ? default(T) : JsonMapper.ToObject<T>(json.ToJson());
        }
    }
}
