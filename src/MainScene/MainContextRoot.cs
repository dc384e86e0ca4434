using System.Collections;
using strange.extensions.context.impl;

namespace MainScene
{
	/// <summary>
	/// The main scene's root: made before any view, it starts the context in Awake. Its Start
	/// runs before the views' Start, so StartCommand has loaded the player before the mediators
	/// register; one frame later the views are registered and the first entry goes out.
	/// </summary>
	public class MainContextRoot : ContextView
	{
		void Awake()
		{
			context = new MainContext();
			context.Start();
		}

		IEnumerator Start()
		{
			context.Get<StartSignal>().Dispatch();
			yield return null;
			context.Get<SwitchScenesSignal>().Dispatch(true);
		}
	}
}
