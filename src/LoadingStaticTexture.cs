/*
 * Shows a sprite on a SpriteRenderer, chosen by name from a static cache shared by all instances.
 * On start, it replaces any existing SpriteRenderer with a fresh, unsaved one. If TexturePackage
 * is set, it unpacks a zip from the Resources Texture folder with a password and turns each entry
 * into a sprite keyed by its file name. Update then swaps the shown sprite whenever ShowTexture
 * plus .png names a cached entry and differs from the last one shown.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class LoadingStaticTexture : MonoBehaviour
{

    public static Hashtable CacheSprite;

    public string ShowTexture;

    public string TexturePackage;

    public int PixelsPerUnit = 100;//像素
    public int Width = 1920;//宽度
    public int Height = 1080;//长度
    private string logShowTexture = string.Empty;


    SpriteRenderer show;
    void Start()
    {
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            DestroyImmediate(gameObject.GetComponent<SpriteRenderer>());
        }

        show = gameObject.AddComponent<SpriteRenderer>();
        show.hideFlags = HideFlags.DontSave;


        if (CacheSprite == null)
        {
            CacheSprite = new Hashtable();
        }
        if (TexturePackage != null && TexturePackage != string.Empty)
        {
            TextAsset obj = Resources.Load("Texture/" + TexturePackage, typeof(TextAsset)) as TextAsset;

            foreach (var zipData in ReadZipDate.GetUnZipDate(obj.bytes, password))
            {
                // Width and Height only size the texture before LoadImage, which resizes it to
                // match the encoded image.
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

        Resources.UnloadUnusedAssets();
    }

    static string password = "ZIP_PASSWORD_PLACEHOLDER";
    void Update()
    {
        if (ShowTexture != null && ShowTexture != string.Empty)
        {
            // Comparing against the last shown name avoids reassigning the same sprite every
            // frame.
            if (logShowTexture != ShowTexture
                && CacheSprite[ShowTexture + ".png"] != null)
            {
                show.sprite = CacheSprite[ShowTexture + ".png"] as Sprite;
                logShowTexture = ShowTexture;

            }
        }
    }
}
