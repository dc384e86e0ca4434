/*
 * Runs a bonus UI element that leaves its start position at random intervals and flies to Pos. It
 * then jitters num times near Pos and returns to where it started. Clicking it fires a copper
 * burst, dispatches onclick and sends it straight home. The show flag is shared between the
 * RandomRewardView coroutine and OnClick and blocks a new flight while one is under way or
 * returning. Init must run first, because it caches the RectTransform and start position that
 * every later step uses.
 */
using DG.Tweening;
using MainScene;
using System.Collections;
using UnityEngine;

namespace MainScene
{
    public class RandomRewardView : strange.extensions.mediation.impl.View
    {
        public int num;//左右随机次数
        /// <summary>
        /// 飞行速度
        /// </summary>
        public float speed;
        public Vector3 Pos = Vector3.zero;//目标位置
        public CopperEffect CopperBOOM;//铜钱特效
        public GameObject CopperBOOMPrefab;
        public float CopperDepth;//铜钱抛洒轴向深度
        public Vector3 MoveStrength = Vector3.zero;//左右抖动强弱

        private bool show;
        private Sequence fly_Sequence;
        private Vector3 start_pos;
        private RectTransform recttransform;
        public strange.extensions.signal.impl.Signal onclick = new strange.extensions.signal.impl.Signal();
        // Use this for initialization
        public void Init()
        {
            recttransform = gameObject.GetComponent<RectTransform>();
            start_pos = recttransform.anchoredPosition3D;
            show = false;
            // The coroutine loops for as long as this component runs it and schedules one flight
            // per pass.
            StartCoroutine(RandomShow());
        }
        public void OnClick()
        {
            show = true;
            BoomEffect();
            onclick.Dispatch();
            if (fly_Sequence != null)
            {
                // Kill(false) stops the flight where it is, without jumping to its end or running
                // its OnComplete, so only the return tween below moves the element home.
                fly_Sequence.Kill(false);
            }
            // show stays true until the element is back, so RandomShow skips any round that fires
            // during the return.
            recttransform.DOAnchorPos3D(start_pos, 1).SetEase(Ease.Linear).OnComplete(delegate
            {
                show = false;
            });
        }

        public void BoomEffect()
        {
            CopperBOOM.gameObject.SetActive(true);
            CopperBOOM.gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, CopperDepth);
            CopperBOOM.BOOM();
            // The burst that just played is replaced by a fresh instance from the prefab, kept
            // inactive until the next click; the previous instance is left as it is.
            var obj = Instantiate(CopperBOOMPrefab, start_pos, Quaternion.identity);
            CopperBOOM = obj.GetComponent<CopperEffect>();
            obj.SetActive(false);
        }

        IEnumerator RandomShow()
        {
            while (true)
            {
                // The buff acts only when it is strictly between 0 and 1 and leaves time × buff,
                // e.g. 130 s with a buff of 0.4 becomes 130 − 0.6 × 130 = 52 s.
                float time = Random.Range(120f, 150f);
                if (GlobalProperty.GetBuff("17402") > 0 && GlobalProperty.GetBuff("17402") < 1)//点赞BUFF
                {
                    time -= (1 - (float)GlobalProperty.GetBuff("17402")) * time;
                }
                yield return new WaitForSeconds(time);

                // If a clicked flight is still returning, this round is skipped and the loop waits
                // again.
                if (show == false)
                {
                    show = true;
                    fly_Sequence = DOTween.Sequence();
                    // The first leg takes twice speed; the later jitter legs take speed each.
                    fly_Sequence.Append(recttransform.DOLocalMove(Pos, speed * 2).SetEase(Ease.Linear));
                    for (int i = 0; i < num; i++)
                    {
                        // Each axis gets its own random factor in [0, 1], so every jitter point
                        // lies between Pos and Pos + MoveStrength on each axis.
                        fly_Sequence.Append(recttransform.DOLocalMove(new Vector3(Pos.x + (MoveStrength * Random.value).x, Pos.y + (MoveStrength * Random.value).y, Pos.z + (MoveStrength * Random.value).z), speed).SetEase(Ease.Linear));
                    }
                    fly_Sequence.OnComplete(() =>
                    {
                        recttransform.DOAnchorPos3D(start_pos, 1).SetEase(Ease.Linear).OnComplete(delegate
                        {
                            show = false;
                        });
                    });
                }
            }
        }
    }
}
