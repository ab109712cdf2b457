/*
 * Keeps the camera across scene loads and widens its orthographic size on screens narrower than
 * 16:9, so size times aspect stays 10 × 16/9. For example, a 4:3 screen gives 10 × 1.333 = 13.33.
 */
using UnityEngine;

public class scrCamera : MonoBehaviour {

	public void Awake() {
		float fltScreenAspectRatio = 16f / 9f;

		DontDestroyOnLoad(this);

		float fltNewOrthographicSize = 10f;

		if(camera.aspect <= fltScreenAspectRatio) {
			camera.orthographicSize = fltNewOrthographicSize * (fltScreenAspectRatio / camera.aspect);
		} else {
			camera.orthographicSize = fltNewOrthographicSize;
		}
	}
}
