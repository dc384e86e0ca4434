/*
 * Plays frame animation on a SpriteRenderer by watching the public float fields index and GroupId.
 * When their floored values change, it shows the frame named by the group and the index. Frames
 * are cut lazily from horizontal strip textures held by ReadCacheTexture2D and kept in a static
 * sprite cache shared by all instances. Instances also register by Name in a static map.
 * SendAnimatorMessage fires a static event that each enabled instance checks, and only the
 * addressed one sets the Animator trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
public class SpriteAnimator : MonoBehaviour
{
    public static Dictionary<string, SpriteAnimator> NameMapGobj { get; private set; }
    public string[] Groups = { "null" };
    public string Name;
    public float index = 1;
    public float GroupId;
    public int PixelsPerUnit = 100;
    public static Dictionary<string, Sprite> cacheSprite = new Dictionary<string, Sprite>();

    public GameObject Effect;
    public Vector3 EffectOffset = new Vector3(1.5f, 0, 0);
    public Action onComplete { get; set; }

    int _index;
    int _groupid;
    SpriteRenderer show;
	Animator SpriteAni;
    void Start()
    {
        if (gameObject.GetComponent<SpriteRenderer>() != null)
        {
            DestroyImmediate(gameObject.GetComponent<SpriteRenderer>());
        }

        show = gameObject.AddComponent<SpriteRenderer>();
        show.hideFlags = HideFlags.DontSave;

		SpriteAni = GetComponent<Animator>();
        if (NameMapGobj == null)
        {
            NameMapGobj = new Dictionary<string, SpriteAnimator>();
        }
        // A later instance with the same Name replaces the earlier entry, and OnDestroy of either
        // one removes the key.
        NameMapGobj[Name] = this;
    }

    void OnDestroy()
    {
        if (NameMapGobj != null)
        {
            NameMapGobj.Remove(Name);
        }
    }

    #region 动画控制器

	/// <summary>  
	/// 动画器消息<br/>  
	/// 可以使用全局方法来调用动画播放
	/// </summary>  
	static event Action<string, SpriteAnimator> CallAnimator;

    void OnEnable()
    {
        CallAnimator += callPlay;
    }
    void OnDisable()
    {
        CallAnimator -= callPlay;
    }
    void callPlay(string name, SpriteAnimator go)
    {
        if (go != null && go == this)
        {
			SpriteAni.SetTrigger(name);
        }
    }
    #endregion
    void Update()
    {
        // _index and _groupid start at 0, so with the default index of 1 the first Update shows a
        // frame. If the strip is not loaded yet, nothing is shown, and there is no retry until a
        // value changes.
        if (_index != (int)Mathf.Floor(index)
            || _groupid != (int)Mathf.Floor(GroupId))
        {
            _index = (int)Mathf.Floor(index);
			_groupid = (int)Mathf.Floor(GroupId);
			string spname = Groups[_groupid];
			Switching(spname, (int)Mathf.Floor(index));
		}
	}
	private void Switching(string spname,int i)
    {
        if (cacheSprite.ContainsKey(spname + "_" + i))
        {
            show.sprite = cacheSprite[spname + "_" + i];
        }
        else
        {
            Texture2D tex = null;
            ReadCacheTexture2D.GetTexture2D(spname + "_anim", out tex);
            if (tex != null)
            {

                // Frames are square, height by height. E.g. a 512x128 strip gives len 4 and
                // sprites spname_1 to spname_4, from left to right.
                int len = tex.width / tex.height;

                for (int j = 0; j < len; j++)
                {
                    cacheSprite[spname + "_" + (j + 1)] = Sprite.Create(tex,
                            new Rect(j * tex.height, 0, tex.height, tex.height),
                            new Vector2(0.5f, 0.5f), PixelsPerUnit);
                }

                if (cacheSprite.ContainsKey(spname + "_" + i))
                {
                    show.sprite = cacheSprite[spname + "_" + i];
                }
            }
        }

    }


    public void OnEffectPlay()
    {
        if (Effect != null)
        {
            var go = Instantiate(Effect, transform.position + EffectOffset, Quaternion.identity);
            Destroy(go, 10);
        }
    }

    public void OnAnimComplete()
    {
        if (onComplete != null)
        {
            onComplete();
            onComplete = null;
        }
    }

    public static void SendAnimatorMessage(string name, SpriteAnimator go)
    {
        if (CallAnimator != null)
        {
            CallAnimator(name, go);
        }
    }
}
