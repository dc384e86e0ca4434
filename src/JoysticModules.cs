/*
 * Drives an on-screen joystick. Pointer-down and drag positions are converted to local offsets,
 * and the knob image follows them, clamped to Radius, while a scaled direction is stored. Every
 * frame, Update broadcasts that direction through the static DragHandlerList event. Releasing or
 * ending a drag zeroes the direction and tweens the knob back to center; a new press first kills
 * any return tween still playing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class JoysticModules : MonoBehaviour, IPointerDownHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
    public Image MoveImage;
    /// <summary>
    /// Offsets shorter than this, in local units, report a zero direction and so act as a dead
    /// zone.
    /// </summary>
    public float TriggerRadius = 5;
    public float Radius = 30;

    #region Delegate
    public delegate void DragHandler(Vector2 pos);
    /// <summary>
    /// Static, so subscribers hear every joystick instance; it is invoked each frame, even while
    /// the direction is zero.
    /// </summary>
    public static event DragHandler DragHandlerList;
    #endregion

    #region C Offset
    private RectTransform rectTransform;
    private Tween backTween;

    private Vector2 direction;
    #endregion
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        direction = Vector2.zero;
    }
    void Update()
    {
        if (DragHandlerList != null)
        {
            DragHandlerList(direction);
        }
    }

    /// <summary>  
    /// 处理移动的方法  
    /// </summary>  
    /// <param name="position"></param>  
    private void Move(Vector2 position)
    {
        if (MoveImage != null && rectTransform != null)
        {
            if (position.magnitude > Mathf.Epsilon)
            {
                Vector2 offset = position;
                if (offset.magnitude > Radius)        // 方向摇杆移动的距离超过可移动值, 就让其只走最远值  
                {
                    offset = offset.normalized * Radius;
                }
                MoveImage.rectTransform.anchoredPosition = offset;
                if (offset.magnitude < TriggerRadius)
                {
                    direction = Vector2.zero;
                }
                else
                {
                    // The direction length is offset/Radius, which ranges from
                    // TriggerRadius/Radius up to 1. With Radius 30 and an offset of length 15, the
                    // result has length 0.5.
                    direction = offset.normalized * (offset.magnitude / Radius);
                }
            }
        }
    }

    /// <summary>  
    /// 获取移动点  
    /// </summary>  
    /// <param name="data"></param>  
    /// <returns></returns>  
    private Vector2 GetOffset(PointerEventData data)
    {
        Vector2 offset;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, data.position, data.pressEventCamera, out offset))
        {
            return offset;
        }
        // Falls back to zero when the point cannot be mapped into the rectangle. Move then ignores
        // it, because it skips near-zero offsets.
        return Vector2.zero;
    }
    void BackAni()
    {
        CheckTween();
        backTween = MoveImage.rectTransform.DOAnchorPos(Vector2.zero, 0.2f).SetAutoKill(true).OnComplete(() =>
        {
            MoveImage.rectTransform.anchoredPosition = Vector2.zero;
        });
    }

    void CheckTween()
    {
        if (backTween != null && backTween.IsPlaying())
        {
            backTween.Kill(true);
        }
    }

    public void OnPointerDown(PointerEventData data)
    {
        CheckTween();
        Move(GetOffset(data));
    }

    public void OnDrag(PointerEventData data)
    {
        Move(GetOffset(data));
    }

    public void OnEndDrag(PointerEventData data)
    {
        direction = Vector2.zero;
        BackAni();
    }

    public void OnPointerUp(PointerEventData data)
    {
        direction = Vector2.zero;
        BackAni();
    }

    #region Else
    void Back()
    {
        MoveImage.rectTransform.anchoredPosition = Vector2.zero;
    }
    #endregion
}
