using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on the play area: every pointer-down on it raises ClickList with the pointer position.
/// </summary>
public class ClickEvent : MonoBehaviour, IPointerDownHandler
{
	public static event Action<Vector2> ClickList;

	public void OnPointerDown(PointerEventData eventData)
	{
		if (ClickList != null)
		{
			ClickList(eventData.position);
		}
	}
}
