/*
 * Shrinks the object uniformly at start on screens at least as wide as 16:10.
 */
using UnityEngine;

public class PreloaderScaler : MonoBehaviour {

    private const float MIN_CAMERA_ORTHOGRAPHIC_SIZE = 7.6f;
    private const float MAX_CAMERA_ORTHOGRAPHIC_SIZE = 10.8f;

    private const float MIN_CAMERA_ASPECT = 1.6f;    //16:10
    private const float MAX_CAMERA_ASPECT = 2.16f;

    private void Start() {
        if (Camera.main.aspect >= MIN_CAMERA_ASPECT) {   
            // For an aspect of 2.0, scale = 1.6 / 2.0 = 0.8.
            float scale = MIN_CAMERA_ASPECT / Camera.main.aspect;
            transform.localScale = new Vector3(scale, scale, 1);
        }
    }
}
