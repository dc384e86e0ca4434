/*
 * Loads zipped texture packs from Resources into a static name-to-Texture2D dictionary that other
 * components query through GetTexture2D. Start reads data_128, data_256 and data_512 as square
 * textures of those sizes. It reads data_anim as animation strips whose sizes come from their
 * entry names. It then unloads the source assets and sets Loadingend. Later entries with the same
 * name overwrite earlier ones.
 */
using UnityEngine;
using System.Collections.Generic;
[ExecuteInEditMode]
public class ReadCacheTexture2D : MonoBehaviour
{
    static Dictionary<string, Texture2D> cacheTexture = new Dictionary<string, Texture2D>();


    private class RawTexture
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public byte[] data { get; private set; }

        public RawTexture(byte[] data, int width, int height)
        {
            this.data = data;
            this.width = width;
            this.height = height;
        }
    }

    static string password = "ZIP_PASSWORD_PLACEHOLDER";

    /// <summary>
    /// A static flag, set true once Start has gone through all four packs; it is never reset.
    /// </summary>
    public static bool Loadingend = false;

    void Start()
    {


        TextAsset texsrcp128 = Resources.Load("data_128", typeof(TextAsset)) as TextAsset;
        if (texsrcp128 != null)
        {
            makeCache(texsrcp128.bytes, 128, 128, password);
        }
        else
        {
            Debug.Log("No Find Data");
        }

        TextAsset texsrcp256 = Resources.Load("data_256", typeof(TextAsset)) as TextAsset;

        if (texsrcp256 != null)
        {
            makeCache(texsrcp256.bytes, 256, 256, password);
        }
        else
        {
            Debug.Log("No Find Data");
        }

        TextAsset texsrcp512 = Resources.Load("data_512", typeof(TextAsset)) as TextAsset;
        if (texsrcp512 != null)
        {
            makeCache(texsrcp512.bytes, 512, 512, password);

        }
        else
        {
            Debug.Log("No Find Data");
        }

        TextAsset texsrcanim = Resources.Load("data_anim", typeof(TextAsset)) as TextAsset;

        if (texsrcanim != null)
        {
            makeAnimCache(texsrcanim.bytes, password);
        }
        else
        {
            Debug.Log("No Find Data");
        }

        // The source TextAssets are released once their bytes have been decoded into textures.
        Resources.UnloadAsset(texsrcp128);
        Resources.UnloadAsset(texsrcp256);
        Resources.UnloadAsset(texsrcp512);
        Resources.UnloadAsset(texsrcanim);
        Resources.UnloadUnusedAssets();
        Loadingend = true;
    }

    void makeCache(byte[] data, int width, int height, string pwd)
    {
        foreach (var zipData in ReadZipDate.GetUnZipDate(data, pwd))
        {

            // The last argument requests a linear texture. LoadImage then replaces the size with
            // that of the encoded image.
            Texture2D temp = new Texture2D(width, height, TextureFormat.ETC_RGB4, false,true);
            temp.filterMode = FilterMode.Trilinear;
            temp.wrapMode = TextureWrapMode.Repeat;
            temp.LoadImage(zipData.date);
            cacheTexture[zipData.name] = temp;
        }
    }

    void makeAnimCache(byte[] data, string pwd)
    {
        char[] split1 = { '_', '.' };
        char[] split2 = { 'x' };
        foreach (var zipData in ReadZipDate.GetUnZipDate(data, pwd))
        {
            // E.g. an entry named knight_anim_256x64.png splits on _ and . into knight, anim,
            // 256x64 and png. The second-to-last part gives width 256 and height 64. The parts
            // before it, rejoined with _, give the key knight_anim.
            string[] _name1 = zipData.name.Split(split1);
            string[] _name2 = _name1[_name1.Length-2].Split(split2);
            int _width = System.Convert.ToInt32(_name2[0]);
            int _height = System.Convert.ToInt32(_name2[1]);
            string _names = string.Empty;
            for (int i = 0; i < _name1.Length - 2; i++)
            {
                _names += _name1[i] + "_";                
            }
            _names=_names.Remove(_names.Length - 1, 1);
            Texture2D temp = new Texture2D(_width, _height, TextureFormat.ETC_RGB4, false, true);
            temp.filterMode = FilterMode.Trilinear;
            temp.wrapMode = TextureWrapMode.Repeat;
            temp.LoadImage(zipData.date);
            cacheTexture[_names] = temp;
        }
    }

    /// <summary>
    /// Returns the cached texture, or null, through out. Names must match exactly, including the
    /// extension that makeCache keeps.
    /// </summary>
    public static void GetTexture2D(string name, out Texture2D tex)
    {
        if (cacheTexture.ContainsKey(name))
        {
            tex = cacheTexture[name];
        }
        else
        {
            tex = null;
        }
    }
}
