using System;

/// <summary>
/// Fixed values shared by the game.
/// </summary>
public static class ConstantValues
{
	/// <summary>
	/// The epoch partner DeathTime seconds count from.
	/// </summary>
	public static readonly DateTime origin = new DateTime(1970, 1, 1);
}
