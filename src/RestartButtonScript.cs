/*
 * Reloads the main scene on release and wobbles the button about y by up to 20 degrees.
 */
using UnityEngine;

public class RestartButtonScript : MonoBehaviour {

	public ButtonScript button;

    private float x;
    private Vector3 rot;
    private float k = 1f;
    private float dx = Mathf.PI;
    private float A = 20f;

	// Use this for initialization
	void Start () {
        rot = transform.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		if (button.IsJustReleased()) {
            Application.LoadLevel(GScript.MAIN_SCENE);
		}

        float a = A * Mathf.Sin(k * x);
        // Unscaled time keeps it moving even with timeScale 0; x advances pi per second, a
        // 2-second cycle.
        x += dx * Time.unscaledDeltaTime;

        transform.rotation = Quaternion.Euler(rot.x, rot.y + a, rot.z);
    }
}
