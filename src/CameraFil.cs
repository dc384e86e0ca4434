/*
 * At start, sets the main camera's field of view inversely to the screen's aspect ratio.
 */
using UnityEngine;

public class CameraFil : MonoBehaviour
{

    void Start()
    {
        Camera.main.fieldOfView = 10.5f / ((
            float)Camera.main.pixelWidth
            / Camera.main.pixelHeight);
    }

}
