/*
 * Fires at the player's current position every delay seconds for shotNum shots, spreading
 * bulletNum bullets evenly across angle degrees. Counters are reset when StartFire runs, and
 * finished is set after the last shot.
 */
using UnityEngine;

public class PlayerFire : FireBase {

    public GameObject bulletPrefab;

    public float bulletVel = 10f;
    public int bulletNum = 1;

    public int shotNum = 10;   // number shots per call
    public float delay = 1f;    // delay between shots
    public float angle = 60f; // angle of fire

    private int shotCount;
    private float timer;

    protected override void OnStartFire()
    {
        shotCount = 0;
        timer = 0f;
    }

    
    void FixedUpdate()
    {
        if (player == null || !e.IsAlive() || IsFinished()) return;

        timer += Time.deltaTime;
        if (timer >= delay)
        {
            // Keeping the remainder holds shots on the delay grid.
            timer -= delay;

            Fire();
            shotCount++;
            if (shotCount >= shotNum)
            {
                finished = true;
            }
        }
    }

    protected  override void OnFire()
    {
        Vector3 v = player.transform.position - bulletPos.transform.position;
        float angRad = angle * Mathf.Deg2Rad;
        
        // Atan2 gives the aim in radians in the xy plane; z is ignored.
        float ang = Mathf.Atan2(v.y, v.x);

        if (bulletNum == 1)
        {
            MakeBullet(ang);
        }
        else
        {
            ang -= angRad / 2;
            // With 3 bullets and 60 degrees the step is 30, so bullets go at -30, 0 and +30
            // degrees from the aim.
            float angStep = angRad / (bulletNum - 1);
            for (int i = 0; i < bulletNum; ++i)
            {
                MakeBullet(ang);
                ang += angStep;
            }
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
