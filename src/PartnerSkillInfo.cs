/*
 * Every enabled row adds its UpDown to one static delegate and removes it when disabled. Down
 * therefore deactivates all active rows at once, and Up shows a single row again.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartnerSkillInfo : MonoBehaviour {

	public Image Icon;
	public Text Name;
	public Text Dic;
	public Text OpenLevel;
	static System.Action downHandlers;
	static event System.Action down {
		add{
			downHandlers += value;
		}
		remove{
			downHandlers -= value;
		}
	}
	void OnEnable() {
		downHandlers += UpDown;
	}
	void OnDisable() {
		downHandlers -= UpDown;
	}
	void UpDown() {
		this.gameObject.SetActive (false);
	}
	public void Up() {
		this.gameObject.SetActive (true);
	}
	public static void Down() {
		if(downHandlers != null)downHandlers ();
	}

	public void UpdateSkill(string name , string dic , string level,Sprite icon) {
		Icon.sprite = icon;
		this.Name.text = name;
		this.Dic.text = dic;
		OpenLevel.text = level;
	}
}
