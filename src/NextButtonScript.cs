/*
 * Loads the game through the ad scene on release and wobbles the button up to 20 degrees about y.
 */
using UnityEngine;

public class NextButtonScript : MonoBehaviour {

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
			GScript.LoadGameWithAd();
		}

        float a = A * Mathf.Sin(k * x);
        // Unscaled time keeps the wobble going while timeScale is 0; dx pi gives a 2-second cycle.
        x += dx * Time.unscaledDeltaTime;

        transform.rotation = Quaternion.Euler(rot.x, rot.y + a, rot.z);
	}
}
