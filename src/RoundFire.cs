/*
 * Every delay seconds for shotNum shots, fires groupNum fans spaced evenly around a circle. Each
 * fan holds bulletNum bullets across angle degrees. After each shot the pattern turns
 * fireAngleStep degrees, so it spirals.
 */
using UnityEngine;

public class RoundFire : FireBase {

    public GameObject bulletPrefab;

    public float bulletVel = 10f;
    public int groupNum = 3;
    public int bulletNum = 2;

    // round fire parameters
    public int shotNum = 10;   // number shots per call
    public float delay = 1f;    // delay between shots
    public float fireAngleStep = 30f; // angle of fire
    public float fireAngle;
    private float fAng;

    // angle between bullets
    public float angle = 30f;

    private int shotCount;
    private float timer;

    protected override void OnStartFire()
    {
        // fAng restarts at fireAngle, so every burst spirals from the same start.
        fAng = fireAngle;
        shotCount = 0;
        timer = 0f;
    }

    void FixedUpdate()
    {
        if (player == null || !e.IsAlive() || IsFinished()) return;

        timer += Time.deltaTime;
        if (timer >= delay)
        {
            timer -= delay;

            Fire();
            fAng += fireAngleStep;

            shotCount++;
            if (shotCount >= shotNum)
            {
                finished = true;
            }
        }
    }

    protected  override void OnFire()
    {
        float ang0 = fAng * Mathf.Deg2Rad;
        // With groupNum 3 the fans are 120 degrees apart. With the defaults they centre on
        // fireAngle, +120 and +240, each split into bullets 15 degrees either side.
        float groupAngle = 360 * Mathf.Deg2Rad / groupNum;

        for (int j = 0; j < groupNum; ++j)
        {
            // Each fan starts from its own centre; the inner loop moves ang but leaves ang0.
            float ang = ang0;

            if (bulletNum == 1)
            {
                MakeBullet(ang);
            }
            else
            {
                float angRad = angle * Mathf.Deg2Rad;
                ang -= angRad / 2;
                float angStep = angRad / (bulletNum - 1);
                for (int i = 0; i < bulletNum; ++i)
                {
                    MakeBullet(ang);
                    ang += angStep;
                }
            }

            ang0 += groupAngle;
        }
    }

    private void MakeBullet(float ang)
    {
        GameObject bullet = Instantiate(bulletPrefab) as GameObject;
        bullet.transform.position = bulletPos.position;
        Vector3 v = new Vector3(bulletVel * Mathf.Cos(ang), bulletVel * Mathf.Sin(ang), 0);
        bullet.rigidbody.AddForce(v, ForceMode.Impulse);
    }
}
