/*
 * Resizes a grid-laid RectTransform to fit its children along one axis, never below a minimum
 * size. It also shifts the anchored position by half a cell per child added since the last resize,
 * offsetting the growth. ResetDef runs in Awake and can be called again after the children change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollUIReset : MonoBehaviour
{

    public enum ResetType
    {
        Width,Height
    }


    public ResetType SelectType;
    public int minScrollWidth = 1920;
    public int minScrollHeight = 1080;

    GridLayoutGroup glg;
    RectTransform rt;

    /// <summary>
    /// The child count at the last resize, used to work out how many children were added since.
    /// </summary>
    int logcount;
    void Awake()
    {
        rt = GetComponent<RectTransform>();
        glg = GetComponent<GridLayoutGroup>();
        logcount = 0;
        ResetDef();

    }

    public void ResetDef()
    {
        switch(SelectType)
        {
            case ResetType.Height:
                ResetHeight();
                break;
            case ResetType.Width:
                ResetWidth();
                break;
        }
    }

    public void ResetWidth()
    {
        if (transform.childCount * glg.cellSize.x < minScrollWidth)
        {
            rt.sizeDelta = new Vector2(minScrollWidth, rt.sizeDelta.y);
        }
        else
        {
            rt.sizeDelta = new Vector2(transform.childCount * glg.cellSize.x, rt.sizeDelta.y);
            // E.g. cell width 200, 10 children and logcount 8: the width becomes 2000 and x grows
            // by 2*200/2 = 200. Removed children give a negative shift.
            float addcount = transform.childCount - logcount;
            Vector2 pos = rt.anchoredPosition;
            pos.x += addcount * glg.cellSize.x / 2;
            rt.anchoredPosition = pos;               
        }
        logcount = transform.childCount;
    
    }

    public void ResetHeight()
    {
        if (transform.childCount * glg.cellSize.y < minScrollHeight)
        {
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, minScrollHeight);
        }
        else
        {
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, transform.childCount * glg.cellSize.y);
            float addcount = transform.childCount - logcount;
            Vector2 pos = rt.anchoredPosition;
            pos.y += addcount * glg.cellSize.y / 2;
            rt.anchoredPosition = pos;
        }
        logcount = transform.childCount;
    }
}
