using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Lib
{
    public class FileUtil
    {
        private static Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

        /// <summary>
        /// Downloads a picture (once, when useCache), tells ActivityLoadImageCanShow (the url) and shows it on the texture, if one is given.
        /// </summary>
        public static IEnumerator LoadImage(string url, UITexture texture = null, bool useCache = true)
        {
            Texture2D image;
            if (!useCache || !images.TryGetValue(url, out image))
            {
                WWW w = new WWW(url);
                yield return w;
                if (w.error != null)
                {
                    yield break;
                }
                image = w.texture;
                if (useCache)
                {
                    images[url] = image;
                }
                Msg.MessageCenter.Instance.PostEvent(eGameLogicEventType.ActivityLoadImageCanShow, url);
            }
            if (texture != null)
            {
                texture.mainTexture = image;
            }
        }
    }
}
