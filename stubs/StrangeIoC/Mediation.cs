// Replacement for the signal/injection library (StrangeIoC-style API): views and their mediators.
using strange.extensions.context.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
	public class View : MonoBehaviour
	{
		// Registers with the current context: its bound mediator is added, injected, then OnRegister runs.
		protected virtual void Start()
		{
			if (Context.Current != null)
				Context.Current.RegisterView(this);
		}

		// Removes the view from the current context: its mediator's OnRemove runs.
		protected virtual void OnDestroy()
		{
			if (Context.Current != null)
				Context.Current.RemoveView(this);
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}
}
