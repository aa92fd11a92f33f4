/*
 * Downloads an image into the attached RawImage inside a coroutine. A URL that contains "://" is
 * used as it is; any other URL is appended to ServerConfig's siteHost. On an error the texture
 * stays unchanged and a warning is logged.
 */
using System.Collections;
using Jalriren.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Jalriren.UI
{
    [RequireComponent(typeof(RawImage))]
    public class WWWTexture : MonoBehaviour
    {
        public void setTexture(string url)
        {
            StartCoroutine(Load(url));
        }

        private IEnumerator Load(string url)
        {
            var www = new WWW(url.Contains("://") ? url : ServerConfig.Instance.siteHost + url);
            yield return www;
            if (www.error == null)
            {
                GetComponent<RawImage>().texture = www.texture;
            }
            else
            {
                Debug.LogWarning("[WWWTexture] " + url + ": " + www.error);
            }
        }
    }
}
