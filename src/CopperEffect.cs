using UnityEngine;

/// <summary>
/// The coin burst: BOOM shows it, and the object is destroyed after LifeTime seconds.
/// </summary>
public class CopperEffect : MonoBehaviour
{
	public float LifeTime = 1.5f;

	public void BOOM()
	{
		gameObject.SetActive(true);
		Destroy(gameObject, LifeTime);
	}
}
