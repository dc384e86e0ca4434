/*
 * Signal carrying one string, used here for boss challenge start and failure.
 */
using strange.extensions.signal.impl;

public class ChallengeBossSignal:Signal<string>
{
}
