/*
 * Argument-free signal; MonsterMediator refreshes the monster view on each dispatch.
 */
using strange.extensions.signal.impl;

	public class UPBossHPSignal:Signal
	{
	}
