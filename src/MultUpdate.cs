/*
 * Slides a purchase panel between two anchored positions, enables its Up button only while it is
 * shown, and forwards clicks to up_call_back. Start parks the panel hidden, so Show and Hide rely
 * on Start having run.
 */
using UnityEngine;
using UnityEngine.UI;
public class MultUpdate : MonoBehaviour {
	public Button Up;
	public Text Price;
	public System.Action up_call_back {get;set;}
	// Use this for initialization
	void Start () {
		rectTransform = this.GetComponent<RectTransform> ();
		rectTransform.anchoredPosition = HidePosition;
		Up.interactable = false;

		Up.onClick.AddListener (()=>{
			if(up_call_back != null){
				up_call_back();
			}
		});
	}
	public Vector2 ShowPosition  = Vector2.zero;
	public Vector2 HidePosition = Vector2.zero;
	RectTransform rectTransform;
	public void Show() {
		rectTransform.anchoredPosition = ShowPosition;
		Up.interactable = true;
	}
	public void Hide() {
		rectTransform.anchoredPosition = HidePosition;
		Up.interactable = false;
	}
}
