/*
 * Cycles an enemy through three states. It moves to a random spot near the right edge, fires one
 * random pattern from fireArray until it finishes, then pauses pauseTime seconds before moving
 * again.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour {

    private const int MOVE = 0;
    private const int FIRE = 1;
    private const int PAUSE = 2;

    public EnemyScript e;
    public FireBase[] fireArray;
    private FireBase fire;

    private float timer;

    private int state;

    public float pauseTime = 1f;

	void Start () {
        SetDestination();
        state = MOVE;
    }
	
	void Update () {
        if (state == MOVE) {
            if (e.IsStopped()) {
                // Integer Random.Range excludes the upper bound, so every element can be chosen.
                fire = fireArray[Random.Range(0, fireArray.Length)];
                fire.StartFire();
                state = FIRE;
            }
        } else if (state == FIRE) {
            if (fire.IsFinished()) {
                timer = 0f;
                state = PAUSE;
            }
        } else {
            timer += Time.deltaTime;
            if (timer >= pauseTime) {
                SetDestination();
                state = MOVE;
            }
        }
	}

    // call when stopped
    void SetDestination() {
        // Viewport coordinates: x 0.7 to 0.9 keeps the enemy near the right edge, y 0.2 to 0.8
        // keeps it away from top and bottom.
        e.SetDestination(Random.Range(0.7f, 0.9f), Random.Range(0.2f, 0.8f));
    }
}
