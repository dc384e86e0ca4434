/*
 * At startup, registers a logging action with Heartbeat under the period 230.
 */
using UnityEngine;

public class HeartbeatTest : MonoBehaviour
{
	void Start()
    {
        Heartbeat.AddLoop(230,()=> { 
            Debug.Log("230ms");
        });
    }


}
