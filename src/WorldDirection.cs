/*
 * Exposes four fixed rotations, computed once in the static constructor, that turn the forward
 * axis (+z) onto up, down, left or right.
 */
using UnityEngine;

public static class WorldDirection
{

	private static Quaternion _up;
	private static Quaternion _down;
	private static Quaternion _left;
	private static Quaternion _right;

	static WorldDirection()
	{
		// SetFromToRotation rewrites the struct in place, so each field starts as identity and is
		// then overwritten; the getters return copies of these values.
		_up = Quaternion.identity;
		_down = Quaternion.identity;
		_left = Quaternion.identity;
		_right = Quaternion.identity;

		// Each turns forward onto the direction it names: left is -x, right is +x.
		_up.SetFromToRotation(Vector3.forward, Vector3.up);
		_down.SetFromToRotation(Vector3.forward, -Vector3.up);
		_left.SetFromToRotation(Vector3.forward, -Vector3.right);
		_right.SetFromToRotation(Vector3.forward, Vector3.right);
	}

	public static Quaternion up{get {return _up;}}
	public static Quaternion down{get{return _down;}}
	public static Quaternion left{get {return _left;}}
	public static Quaternion right{get{return _right;}}

}
