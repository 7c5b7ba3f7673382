/*
 * Resolves a key to the text of resource CN/key, e.g. "Loading" reads "CN/Loading", and falls back
 * to the key itself.
 */
using UnityEngine;

namespace MobileGameDemo
{
    public class FontTextPropertyMgr
    {
        public static string GetLauStr()
        {
            return "CN";
        }

        public static string GetStr(string key)
        {
            TextAsset lText = Resources.Load(GetLauStr() + "/" + key) as TextAsset;
            return lText == null ? key : lText.text;
        }
    }
}
