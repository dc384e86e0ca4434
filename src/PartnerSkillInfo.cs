using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill slot in the partner popup. Every enabled slot subscribes to a shared static action, so
/// Down hides all of them at once.
/// </summary>
public class PartnerSkillInfo : MonoBehaviour {

	public Image Icon;
	public Text Name;
	public Text Dic;
	public Text OpenLevel;
	static System.Action dn;
	static event System.Action down {
		add{
			dn += value;
		}
		remove{
			dn -= value;
		}
	}
	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable means Down only reaches slots that
	/// are currently active.
	/// </summary>
	void OnEnable() {
		dn += UpDown;
	}
	void OnDisable() {
		dn -= UpDown;
	}
	void UpDown() {
		this.gameObject.SetActive (false);
	}
	public void Up() {
		this.gameObject.SetActive (true);
	}
	public static void Down() {
		if(dn != null)dn ();
	}

	public void UpdateSkill(string name , string dic , string level,Sprite icon) {
		Icon.sprite = icon;
		this.Name.text = name;
		this.Dic.text = dic;
		OpenLevel.text = level;
	}
}
