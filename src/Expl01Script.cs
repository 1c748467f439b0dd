/*
 * Explosion that starts at scale 0.1 with a random rotation. It grows 6 per second for growthTime,
 * then shrinks 10 per second until it is destroyed at lifeTime.
 */
using UnityEngine;

public class Expl01Script : MonoBehaviour {

    public float lifeTime = 1f;
    public float growthTime = 0.75f;
    private float s0 = 0.1f;

    private float timer;

	// Use this for initialization
	void Start () {
        transform.localScale = Vector3.one * s0;
        transform.rotation = Random.rotation;
	}

    public void SetLifeTime(float t) {
        lifeTime = t;
        // Growth keeps a 75% share: with t 1 it grows 0.75 s to about 4.6, then shrinks 2.5 to
        // about 2.1.
        growthTime = 0.75f * lifeTime;
    }

	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        float s = transform.localScale.x;
        
        if (timer < growthTime) {
            s += 6*Time.deltaTime;
        }
        else {
            s -= 10*Time.deltaTime;
        }

        transform.localScale = Vector3.one * s;

        if (timer >= lifeTime) {
            Destroy(gameObject);
        }
	}
}
