/*
 * Picks a sprite for a UI Image by name. Start fills a static name-to-sprite cache, and Update
 * assigns the sprite named ShowTexture plus .png when the name changes. If no Image is assigned,
 * one is added. The cache is filled from a zip package in Resources when TexturePackage is set.
 * Otherwise it gets a single texture already held by ReadCacheTexture2D.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[ExecuteInEditMode]
public class LoadingUITexture : MonoBehaviour
{

    public static Hashtable CacheSprite;

    public Image UISprite;
    public string ShowTexture;
    public string TexturePackage;
    public int PixelsPerUnit = 100;//像素
    public int Width = 128;//宽度
    public int Height = 128;//长度
    private string logShowTexture = string.Empty;


    void Start()
    {

        if (UISprite == null)
        {
            UISprite = gameObject.AddComponent<Image>();
            UISprite.hideFlags = HideFlags.DontSave;
        }

        if (CacheSprite == null)
        {
            CacheSprite = new Hashtable();
        }


        if (TexturePackage != null && TexturePackage != string.Empty)
        {
            TextAsset obj = Resources.Load("Texture/" + TexturePackage, typeof(TextAsset)) as TextAsset;
            foreach (var zipData in ReadZipDate.GetUnZipDate(obj.bytes, password))
            {
                Texture2D temp = new Texture2D(Width, Height, TextureFormat.ETC_RGB4, false);
                temp.filterMode = FilterMode.Trilinear;
                temp.wrapMode = TextureWrapMode.Repeat;
                temp.LoadImage(zipData.date);
                temp.Apply(false, true);
                CacheSprite[zipData.name] = Sprite.Create(temp,
                          new Rect(0, 0, temp.width, temp.height),
                          new Vector2(0.5f, 0.5f), PixelsPerUnit);
            }
        }
        else if (ShowTexture != null && ShowTexture != string.Empty)
        {
            Texture2D tex = null;
            // This depends on ReadCacheTexture2D having filled its cache first. If it has not, tex
            // stays null, nothing is cached and the Image is left unchanged.
            ReadCacheTexture2D.GetTexture2D(ShowTexture + ".png", out tex);
            if (tex != null)
            {
                CacheSprite[ShowTexture + ".png"] = Sprite.Create(tex,
                          new Rect(0, 0, tex.width, tex.height),
                          new Vector2(0.5f, 0.5f), PixelsPerUnit);
            }

        }
        else
        {
            // With neither source given, Start returns before unloading unused assets.
            return;
        }

        Resources.UnloadUnusedAssets();
    }

    static string password = "ZIP_PASSWORD_PLACEHOLDER";
    void Update()
    {
        if (ShowTexture != null && ShowTexture != string.Empty)
        {
            if (logShowTexture != ShowTexture
                && CacheSprite.ContainsKey(ShowTexture + ".png"))
            {
                UISprite.sprite = CacheSprite[ShowTexture + ".png"] as Sprite;
                logShowTexture = ShowTexture;
            }
        }
    }
}
