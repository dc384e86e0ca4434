using System.Collections;
using MainScene;
using UnityEngine;

/// <summary>
/// The ghost hero: once Run starts it, it hits the monster as a tap does every Interval seconds
/// for Duration seconds. isRun is true meanwhile.
/// </summary>
public class GhostHeroAttack : MonoBehaviour
{
	public float Interval = 0.5f;
	public float Duration = 10f;

	public static bool isRun { get; private set; }

	private static GhostHeroAttack self;

	void Awake()
	{
		self = this;
	}

	void OnDestroy()
	{
		if (self == this)
		{
			self = null;
			isRun = false;
		}
	}

	/// <summary>
	/// Does nothing while a run is going on or when the scene has no GhostHeroAttack.
	/// </summary>
	public static void Run()
	{
		if (self != null && !isRun)
		{
			isRun = true;
			self.StartCoroutine(self.Attack());
		}
	}

	IEnumerator Attack()
	{
		HeroActionSignal signal = strange.extensions.context.impl.Context.Current.Get<HeroActionSignal>();
		int hits = (int)(Duration / Interval);
		for (int i = 0; i < hits; i++)
		{
			yield return new WaitForSeconds(Interval);
			signal.Dispatch(GameEvent.ATTACK_BOSS, 0);
		}
		isRun = false;
	}
}
