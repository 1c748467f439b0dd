/*
 * Moves an enemy to each destination and hovers there in a figure-eight. Health is shown on a bar,
 * and on death the enemy tumbles under physics before removal. EnemyAI sets destinations through
 * SetDestination and polls IsStopped. Damage comes through Hurt, and Update starts the death
 * sequence.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public float maxHealth = 200f;
    private float health;

    public HealthBarScript healthBar;

    // movement
    private Vector3 destination;
    private bool stop;
    /// <summary>
    /// Half-widths of the hover pattern in world units; stopK is its angular speed in radians per
    /// second.
    /// </summary>
    private float stopAX = 0.5f;
    private float stopAY = 0.5f;
    public float stopK = 2;
    private float stopT;

    public float speed = 2f;

    public AudioClip deathSnd;
    public float deathSndVol = 1;

    private GMScript gm;

	// Use this for initialization
	void Start () {
        destination = transform.position;
        stop = true;
        health = maxHealth;
        UpdateHealthBar();

        gm = GameObject.Find("GM").GetComponent<GMScript>();
	}
	
	// Update is called once per frame
	void Update () {
        if (health <= 0f) {   // if dead
            // The death branch runs only while the body is kinematic and clears that flag, so the
            // death effects happen once.
            if (rigidbody.isKinematic) {
                // start free fall
                 rigidbody.isKinematic = false;
                rigidbody.AddForce(Vector3.back * 5f, ForceMode.Impulse);
                Vector3 t = new Vector3(Random.Range(-10f, 10f), Random.Range(-10f, 10f), Random.Range(-10f, 10f));
                rigidbody.AddTorque(t, ForceMode.Impulse);
                Destroy(gameObject, 5f);

                if (deathSnd != null) {
                    AudioSource.PlayClipAtPoint(deathSnd, transform.position, deathSndVol);
                }

                // notify
                gm.OnEnemyDead();
            }
        }
        else if (IsStopped()) {
            stopT += Time.deltaTime;

            Vector3 p;
            // x follows sin(kt) and y sin(2kt), a figure-eight centred on destination; with stopK
            // 2, x repeats every pi seconds.
            p.x = destination.x + stopAX * Mathf.Sin(stopK * stopT);
            p.y = destination.y + stopAY * Mathf.Sin(2 * stopK * stopT);
            p.z = destination.z;

            transform.position = p;
        }
        else {
            // moving
            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);

            // if close to target, then stop
            if (Vector3.Distance(transform.position, destination) < 0.01f) {
                // stopT restarts at zero, so hovering begins exactly at destination.
                stop = true;
                stopT = 0f;
            }
        }
	}

    public void Hurt(float damage) {
        // Damage after death is ignored; health can go below zero.
        if (health <= 0f) return;

        health -= damage;
        UpdateHealthBar();
    }

    /// <summary>
    /// Places the enemy directly and marks it stopped, so it hovers there until a destination is
    /// set.
    /// </summary>
    public void Move(Vector3 p) {
        transform.position = p;
        destination = p;
        stop = true;
    }

    public void SetHealthBar(HealthBarScript hb) {
        healthBar = hb;
    }

    private void UpdateHealthBar() {
        if (healthBar != null) healthBar.SetHealth(health / maxHealth);
    }

    public bool IsAlive() {
        return health > 0f;
    }

    // x, y in [0, 1]
    public void SetDestination(float x, float y) {
        // The z given to ViewportToWorldPoint is the distance from the camera, so the enemy keeps
        // its current depth along z.
        Vector3 v = new Vector3(x, y, transform.position.z - Camera.main.transform.position.z);
        destination = Camera.main.ViewportToWorldPoint(v);
        stop = false;
    }

    public bool IsStopped() {
        return stop;
    }

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.CompareTag("Player")) {
            other.gameObject.SendMessage("EnemyHurt");
        }
    }
}
