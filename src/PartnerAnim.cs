using System;
using UnityEngine;

/// <summary>
/// A partner's figure in the scene, found by id. Init shows the living figure or the dead one as
/// Show and Death say (both hidden at start); Remove hides both. The component's own object stays
/// active, so PartnersView finds it.
/// </summary>
public class PartnerAnim : MonoBehaviour
{
	public string id;
	public bool Show;
	public bool Death;
	public GameObject Figure;
	public GameObject DeathFigure;
	public string AttackTrigger = "Attack";

	void Start()
	{
		Init();
	}

	public void Init()
	{
		if (Figure != null)
		{
			Figure.SetActive(Show && !Death);
		}
		if (DeathFigure != null)
		{
			DeathFigure.SetActive(Show && Death);
		}
	}

	public void Remove()
	{
		if (Figure != null)
		{
			Figure.SetActive(false);
		}
		if (DeathFigure != null)
		{
			DeathFigure.SetActive(false);
		}
	}

	/// <summary>
	/// Starts the attack animation and calls oncomplete at once: no animation event can call it
	/// back here.
	/// </summary>
	public void OnAttack(Action oncomplete)
	{
		Animator ani = Figure != null ? Figure.GetComponent<Animator>() : GetComponent<Animator>();
		if (ani != null)
		{
			ani.SetTrigger(AttackTrigger);
		}
		if (oncomplete != null)
		{
			oncomplete();
		}
	}
}
