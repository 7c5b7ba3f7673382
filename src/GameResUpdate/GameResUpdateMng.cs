/*
 * Downloads an asset bundle named by the version resource and a remote version string, keeps it in
 * a static field, then calls mHandleFinish.
 */
using System;
using System.Collections;
using UnityEngine;

namespace GameResUpdate
{
    public class GameResUpdateMng : MonoBehaviour
    {
        public Action mHandleFinish;
        static AssetBundle mAssetBundle;

        IEnumerator Start()
        {
            string[] lSettings = (Resources.Load("version") as TextAsset).text.Split('\n');
            WWW lWWW = new WWW(lSettings[0]);
            yield return lWWW;
            // The fetched text is both the URL suffix and the bundle version, so it must parse as
            // an integer or Start throws.
            lWWW = WWW.LoadFromCacheOrDownload(lSettings[1] + lWWW.text, int.Parse(lWWW.text));
            yield return lWWW;
            mAssetBundle = lWWW.assetBundle;
            // mHandleFinish must be assigned before Start gets here, and OpenTextWithAssetBundle
            // works only after this point.
            mHandleFinish();
        }

        public static TextAsset OpenTextWithAssetBundle(string path)
        {
            return mAssetBundle.LoadAsset<TextAsset>(path);
        }
    }
}
