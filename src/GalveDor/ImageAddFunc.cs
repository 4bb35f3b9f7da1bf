using UnityEngine;
using UnityEngine.UI;

namespace GalveDor
{
    /// <summary>
    /// Shows a picture of an atlas ("Things_Icon", "Common", ...) by the name that BRIMEVELImageData
    /// lists; a picture it does not list leaves the image as it is.
    /// </summary>
    public static class ImageAddFunc
    {
        public static void Load(this UISprite sprite, string atlas, string name)
        {
            if (BRIMEVELImageData.ImagePrefabs.ContainsKey(atlas + "," + name))
            {
                sprite.spriteName = name;
            }
        }

        public static void Load(this Image image, string atlas, string name)
        {
            string path;
            if (BRIMEVELImageData.ImagePrefabs.TryGetValue(atlas + "," + name, out path))
            {
                image.sprite = Resources.Load<Sprite>(path);
            }
        }
    }
}
