/*
 * Eases the child Health's x scale toward the value from SetHealth at up to 1 per second, so full
 * to empty takes one second.
 */
using UnityEngine;

public class HealthBarScript : MonoBehaviour {

	private Transform health;
    private float healthVal = 1f;
    private float vel = 1f;

	// Use this for initialization
	void Start () {
        health = transform.Find("Health");
	}

    // Update is called once per frame
    void Update() {

		float val = Mathf.MoveTowards(health.transform.localScale.x, healthVal, vel * Time.deltaTime);
		health.transform.localScale = new Vector3(val, 1f, 1f);
	}

    public void SetHealth(float h) {
        healthVal = Mathf.Clamp01(h);
    }
}
