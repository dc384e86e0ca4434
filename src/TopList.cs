/*
 * Fills a leaderboard from ServerIO: the player's own rank, then up to ten rows taken from the
 * TopListLi items found under Context.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TopList : MonoBehaviour {
    public Text MyTop;
    public GameObject Context;
    private List<TopListLi> list = new List<TopListLi>();

    // Use this for initialization
    void Start() {
        foreach (TopListLi li in Context.GetComponentsInChildren<TopListLi>()) {
            list.Add(li);
        }
    }

    public void ListUpdate() {
        // Ranks of 0 or below show a fixed placeholder text instead of a number.
        if (ServerIO.mytop > 0) {
            MyTop.text = ServerIO.mytop.ToString();
        } else {
            MyTop.text = "未入榜";
        }
        // Stops at the smaller of ten, the row count and the server list's length; rows past that
        // keep their earlier text.
        for (int i = 0; i < 10; i++) {
            if (i < list.Count && i < ServerIO.TopList.Count) {
                // Rows are numbered from 1.
                list[i].num.text = (i + 1) +string.Empty;
                list[i].Cp.text = ServerIO.TopList[i].L.ToString();
                list[i].Name.text = ServerIO.TopList[i].R;
            } else {
                break;
            }
        }

    }
}
