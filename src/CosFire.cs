/*
 * Fires a fan of bulletNum bullets every delay seconds for shotNum shots, its centre swinging
 * sinusoidally by ampl degrees around fireAngle. Counters are reset through OnStartFire when
 * FireBase.StartFire runs, and finished is set after the last shot.
 */
using UnityEngine;

public class CosFire : FireBase {

    public GameObject bulletPrefab;

    public float bulletVel = 10f;
    public int bulletNum = 2;

    public int shotNum = 10;   // number shots per call
    public float delay = 1f;    // delay between shots

    // angle between bullets
    public float angle = 30f;

    // angle of fire
    public float fireAngle = 180f;

    public float ampl = 90f;
    public float dx = 90f;

    private int shotCount;
    private float timer;

    private float y;
    private float x;

    protected override void OnStartFire()
    {
        shotCount = 0;
        timer = 0f;

        x = 0f;
        y = fireAngle;
    }

    void FixedUpdate()
    {
        if (player == null || !e.IsAlive() || IsFinished()) return;

        // x is a phase in degrees advancing dx per second, so with dx 90 the swing repeats every 4
        // seconds.
        x += dx * Time.deltaTime;

        timer += Time.deltaTime;
        if (timer >= delay)
        {
            // Subtracting keeps the leftover time, so shots stay on the delay grid.
            timer -= delay;

            Fire();

            // The angle updates after firing, so a burst's first fan is centred on fireAngle.
            y = fireAngle + ampl * Mathf.Sin(x*Mathf.Deg2Rad);

            shotCount++;
            if (shotCount >= shotNum)
            {
                finished = true;
            }
        }
    }

    protected  override void OnFire()
    {
        float bang = y * Mathf.Deg2Rad;

        if (bulletNum == 1)
        {
            MakeBullet(bang);
            return;
        }

        float angRad = angle * Mathf.Deg2Rad;
        // Bullets span -angle/2 to +angle/2 evenly; 2 bullets at 30 degrees go at y - 15 and y +
        // 15.
        float step = angRad / (bulletNum -1);
        bang -= angRad / 2f;
        for (int i = 0; i < bulletNum; ++i)
        {
            MakeBullet(bang);
            bang += step;
        }
    }

    private void MakeBullet(float ang)
    {
        GameObject bullet = Instantiate(bulletPrefab) as GameObject;
        bullet.transform.position = bulletPos.position;

        Vector3 v = new Vector3(bulletVel*Mathf.Cos(ang), bulletVel*Mathf.Sin(ang), 0);
        bullet.rigidbody.AddForce(v, ForceMode.Impulse);
    }
}
