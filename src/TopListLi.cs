/*
 * Clears a leaderboard row's texts at start so unfilled rows show blank.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopListLi : MonoBehaviour {
	public Text num;
	public Text Cp;
	public Text Name;
	// Use this for initialization
	void Start () {
		num.text = string.Empty;
		Cp.text = string.Empty;
		Name.text = string.Empty;
	}
}
