/*
 * Signal carrying one boolean flag to each of its listeners.
 */
using strange.extensions.signal.impl;


	public class SwitchScenesSignal:Signal<bool> //是否初次进入游戏
	{

	}
