using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown bar and text registered under Key. ShowETATime activates it and shows the time
/// left; HideETATime hides it. It hides itself once registered.
/// </summary>
public class ShowCountdown : MonoBehaviour
{
	public string Key = "BOSS";
	public Image Bar;
	public Text TimeText;

	private static Dictionary<string, ShowCountdown> countdowns = new Dictionary<string, ShowCountdown>();

	void Awake()
	{
		countdowns[Key] = this;
		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (countdowns.ContainsKey(Key) && countdowns[Key] == this)
		{
			countdowns.Remove(Key);
		}
	}

	/// <summary>
	/// total and elapsed in seconds; the bar is the part of total still left.
	/// </summary>
	public static void ShowETATime(string key, float total, float elapsed)
	{
		if (!countdowns.ContainsKey(key))
		{
			return;
		}
		ShowCountdown cd = countdowns[key];
		float left = Mathf.Max(0, total - elapsed);
		if (!cd.gameObject.activeSelf)
		{
			cd.gameObject.SetActive(true);
		}
		if (cd.Bar != null)
		{
			cd.Bar.fillAmount = total > 0 ? left / total : 0;
		}
		if (cd.TimeText != null)
		{
			cd.TimeText.text = Mathf.CeilToInt(left).ToString() + "s";
		}
	}

	public static void HideETATime(string key)
	{
		if (countdowns.ContainsKey(key) && countdowns[key].gameObject.activeSelf)
		{
			countdowns[key].gameObject.SetActive(false);
		}
	}
}
