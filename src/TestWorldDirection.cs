/*
 * Sets this object's rotation to WorldDirection.down at startup.
 */
using UnityEngine;

public class TestWorldDirection : MonoBehaviour {

	void Start () {
        transform.rotation = WorldDirection.down;
	}

}
