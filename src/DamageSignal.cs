/*
 * Signal carrying one damage amount, which InfoMediator sums into average DPS.
 */
using strange.extensions.signal.impl;

public class DamageSignal:Signal<double>
{
}
