/*
 * Fires shotNum volleys of bulletNum bullets. Each bullet gets a random direction between angMin
 * and angMax degrees and a random speed between the velocity limits, and volleys are a random
 * delay apart.
 */
using UnityEngine;

public class RndFire : FireBase {

    public GameObject bulletPrefab;

    public float bulletVelMin = 10f;
    public float bulletVelMax = 10f;
    
    public int bulletNum = 1;

    public int shotNum = 5;   // number shots per call
    private float delay;    // delay between shots
    public float angMin = 90f; // angle of fire
    public float angMax = 270;
    public float delayMin = 1f;
    public float delayMax = 1f;

    private int shotCount;
    private float timer;

    protected override void OnStartFire() {
        shotCount = 0;
        // The first volley waits delayMin; each later gap is drawn right after a shot.
        delay = delayMin;
        timer = 0f;
    }

    void FixedUpdate() {
        if (player == null || !e.IsAlive() || IsFinished()) return;

        timer += Time.deltaTime;
        if (timer >= delay) {
            timer -= delay;

            delay = Random.Range(delayMin, delayMax);
            Fire();
            shotCount++;
            if (shotCount >= shotNum) {
                finished = true;
            }
        }
    }

    protected  override void OnFire() {
        for (int i = 0; i < bulletNum; ++i) {
            GameObject bullet = Instantiate(bulletPrefab) as GameObject;
            bullet.transform.position = bulletPos.position;

            // The defaults 90 to 270 degrees cover the left half, up through left to down.
            float ang = Random.Range(angMin*Mathf.Deg2Rad, angMax*Mathf.Deg2Rad);
            float r = Random.Range(bulletVelMin, bulletVelMax);

            Vector3 v = new Vector3(r*Mathf.Cos(ang), r*Mathf.Sin(ang), 0);
            bullet.rigidbody.AddForce(v, ForceMode.Impulse);
        }
    }
}
