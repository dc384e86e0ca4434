/*
 * Shows and hides a UI panel by sliding its anchored position, optionally fading its child images,
 * and tells its child SubWindow. All instances share a static event and a static map from group to
 * exclusivity. Showing one window raises Show for its group, and every other listener in an
 * exclusive group that is currently showing hides itself. Awake must run before the switch
 * methods, since it builds the colour tables and subscribes the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace MainScene
{
	public class WindowManager : MonoBehaviour {


		public interface SubWindow
		{
			void Show();
			void Hide();
		}
		
		public enum WMEvent{
			Show,Hide
		}
		private RectTransform rectTransform;
		private Image[] images;
		private Dictionary<Image, Color> ShowColor;
		private Dictionary<Image, Color> HideColor;
		private Dictionary<Image, Tween> ShowColorTween;
		private Dictionary<Image, Tween> HideColorTween;
		private Tween moveShow;
		private Tween moveHide;
		/// <summary>
		/// Keyed by Group and written in each Awake, so the last window to wake in a group decides
		/// whether that group is exclusive.
		/// </summary>
		private static Dictionary<int, bool> MutexGroup;
		private SubWindow subw;
		/// <summary>
		/// Add and remove lock on the type so concurrent subscriptions do not lose handlers;
		/// raising the event takes no lock.
		/// </summary>
		public static event System.Action<GameObject, WMEvent, int> WindowsEvent{
	        add  {  
				lock (typeof(WindowManager)){  
					windowsEventHandlers += value;  
				}  
			}
	        remove  {  
				lock (typeof(WindowManager)){  
					windowsEventHandlers -= value;
				}  
			}
		}  
    	private static System.Action<GameObject, WMEvent, int> windowsEventHandlers;
		private System.Action<GameObject, WMEvent, int> onWindowsEvent;
		public float AniTime = 0.2f;
		public bool isShow = true;
		public bool isMutex = false;
		public bool ColorAni = false;
		public Vector3 HidePosition = Vector3.zero;
		public Vector3 ShowPosition = Vector3.zero;
		public Vector3 Offset = new Vector3(0.0f,10f,0.0f);
		public int Group = 0;

		// Use this for initialization
		void Awake () {
			if(MutexGroup == null){
				MutexGroup = new Dictionary<int, bool>();
			}
			MutexGroup[Group] = isMutex;

			rectTransform = GetComponent<RectTransform>();
			images = GetComponentsInChildren<Image>();
			subw = GetComponentInChildren<SubWindow>();

			ShowColor = new Dictionary<Image, Color>();
			HideColor = new Dictionary<Image, Color>();

			ShowColorTween = new Dictionary<Image, Tween>();
			HideColorTween = new Dictionary<Image, Tween>();

			// ShowColor keeps each image's colour at Awake, and HideColor (next loop) is that
			// colour with alpha 0, so fading out and back restores the original.
			foreach(Image img in images){
				ShowColorTween[img] = null;
				HideColorTween[img] = null;
				ShowColor[img] = img.color;
			}

			foreach(Image img in images){
				HideColor[img] = new Color(img.color.r, img.color.g, img.color.b, 0.0f);
			}

			// Every instance listens until it is destroyed. When another window in an exclusive
			// group shows, this one hides.
			windowsEventHandlers += onWindowsEvent = (GameObject go, WMEvent wme, int group) => {
				if(go == this.gameObject){
					return;
				}
				if(wme == WMEvent.Show && isShow && group == Group && MutexGroup[Group]){
					SwitchToHide();
					isShow = false;
				}
			};			
		}

		void OnDestroy () {
			windowsEventHandlers -= onWindowsEvent;
		}

		public void SwitchDisplay(){
			if(isShow){
				SwitchToHide();
			}else{
				SwitchToShow();
			}
		}

		public void SwitchToShow(){
			if(isShow) return;
			isShow = true;
			// Raised before the subwindow shows, so other windows in the group start hiding first.
			// windowsEventHandlers is non-null once any Awake has run.
			windowsEventHandlers(this.gameObject, WMEvent.Show, Group);

			if(subw != null){
				subw.Show();
			}

			// With a near-zero duration the panel jumps straight to ShowPosition and no tweens
			// start.
			if(AniTime <= Mathf.Epsilon){
				if(rectTransform == null){
					if(GetComponent<RectTransform>() != null){
						GetComponent<RectTransform>().anchoredPosition3D = ShowPosition;
					}
				}else{
					rectTransform.anchoredPosition3D = ShowPosition;
				}
				return;
			}
			KillTween(moveHide);
			// Starts at ShowPosition - Offset and tweens to ShowPosition + Offset; with the
			// default Offset (0,10,0) that runs from 10 below ShowPosition to 10 above it.
			rectTransform.anchoredPosition3D = ShowPosition - Offset;
			if(ColorAni){
				foreach(Image img in images){
					KillTween(ShowColorTween[img]);
					// SetAutoKill(false) keeps the finished tween alive so the stored reference
					// can still be killed later.
					ShowColorTween[img] = img.DOColor(ShowColor[img], AniTime).SetAutoKill(false);
				}
			}
			moveShow = rectTransform.DOAnchorPos3D(ShowPosition + Offset, AniTime).SetAutoKill(false);
		}

		public void SwitchToHide(){
			if(!isShow) return;
			isShow = false;

			if(subw != null){
				subw.Hide();
			}

			if(AniTime <= Mathf.Epsilon){
				rectTransform.anchoredPosition3D = HidePosition;
				return;
			}

			// Killing the show tween first keeps it from driving the position against the hide
			// movement.
			KillTween(moveShow);
			if(ColorAni){
				foreach(Image img in images){
					KillTween(HideColorTween[img]);
					HideColorTween[img] = img.DOColor(HideColor[img], AniTime).SetAutoKill(false);
				}
			}
			// Slides to ShowPosition - Offset, then snaps to HidePosition only on completion; a
			// show that kills this tween earlier skips that snap.
			moveHide = rectTransform.DOAnchorPos3D(ShowPosition - Offset, AniTime).SetAutoKill(false).OnComplete(() => {
				rectTransform.anchoredPosition3D = HidePosition;
			});
		}

		/// <summary>
		/// Accepts null so callers can pass tweens that were never started.
		/// </summary>
		public static void KillTween(Tween tw){
			if(tw != null){
				tw.Kill();
			}
		}

		private void gb(){
			rectTransform.anchoredPosition3D = HidePosition;
		}
	}
}
