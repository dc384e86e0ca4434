/*
 * Pans a camera along one world axis when the user drags over a UI rect. Pointer events turn the
 * change in local pointer position into a move amount. Update applies that amount each frame,
 * clamps the camera within MaxMove of its start position, and lets the amount decay. Start must
 * run before drag events, since it records that position and the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchMoveCamera : MonoBehaviour,IEventSystemHandler,IPointerDownHandler,IDragHandler
{
	public enum Axis{
		X,Z
	}

	public Axis LockAxis;
	public GameObject CameraObj;
	public float MaxMove = 8f;
	public float Magnification = 0.01f;

	private RectTransform rectTransform;
	private Vector3 defPos; 
	private Vector2 logTouchPos;
	private float move;
	// Use this for initialization
	void Start () {
		defPos = CameraObj.transform.position;
		rectTransform = GetComponent<RectTransform>();
	}

	void Move(Vector2 moveTouchPos){
		if(LockAxis == Axis.X){
			// The drag is inverted and scaled: a 100-unit drag right with Magnification 0.01 gives
			// a move of -1.
			move = (moveTouchPos - logTouchPos).x * Magnification * - 1f;
		}
		if(LockAxis == Axis.Z){
			move = (moveTouchPos - logTouchPos).y * Magnification * - 1f;
		}
		// Keeping the last position makes each drag event add only its own delta.
		logTouchPos = moveTouchPos;
	}

	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(move) > Mathf.Epsilon){
			Vector3 pos = CameraObj.transform.position;
			if(LockAxis == Axis.X){
				pos.x += move;
				if(pos.x > defPos.x + MaxMove){
					pos.x = defPos.x + MaxMove;
					// Hitting a limit clears the remaining momentum.
					move = 0f;
				}
				if(pos.x < defPos.x - MaxMove){
					pos.x = defPos.x - MaxMove;
					move = 0f;
				}
				CameraObj.transform.position = pos;
			}

			if(LockAxis == Axis.Z){
				pos.z += move;
				if(pos.z > defPos.z + MaxMove){
					pos.z = defPos.z + MaxMove;
					move = 0f;
				}
				if(pos.z < defPos.z - MaxMove){
					pos.z = defPos.z - MaxMove;
					move = 0f;
				}
				CameraObj.transform.position = pos;
			}
			// Decays by 10 × deltaTime per frame; at 60 fps the amount shrinks by about 17% each
			// frame until it falls below epsilon.
			move -= move * 10.0f * Time.deltaTime;
		}
	}


	private Vector2 GetOffset(PointerEventData data)
	{
		Vector2 v2;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, data.position, data.pressEventCamera, out v2))
		{
			return v2;
		}
		return Vector2.zero;
	}

	public void OnPointerDown(PointerEventData data){
		logTouchPos = GetOffset(data) + rectTransform.anchoredPosition;
	}

	public void OnDrag(PointerEventData data){
		Move(GetOffset(data) + rectTransform.anchoredPosition);
	}
}
