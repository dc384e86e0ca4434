/*
 * Closes the offline reward view once a pickup happens. A view click dispatches PickUp with its
 * integer on the offline reward signal. This mediator also listens on that signal and closes the
 * view, while Show is received but does nothing.
 */
using MainScene;
using strange.extensions.mediation.impl;

public class OfflineRewardMediator:Mediator
{

	[Inject]
	public IHeroModel hero_model{get;set;}	
	
	[Inject]
	public OfflineRewardView view{get;set;}

	[Inject]
	public OfflineRewardSignal offsignal{get;set;}

	public override void OnRegister ()
	{
		view.init();
		view.onclick.Listener += onclick;
		offsignal.Listener += ReturnSignal;	
	}

	public override void OnRemove ()
	{
		view.onclick.Listener -= onclick;
		offsignal.Listener -= ReturnSignal;	
	}

	private void ReturnSignal(GameEvent.OfflineRewardEvent evn,int i)
	{
	switch(evn)
		{
			case GameEvent.OfflineRewardEvent.Show:
					break;
				case GameEvent.OfflineRewardEvent.PickUp:
				view.Close();
					break;
		}
	}

	private void onclick(int i)
	{
		offsignal.Dispatch(GameEvent.OfflineRewardEvent.PickUp,i);
	}
}
