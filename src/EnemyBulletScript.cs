/*
 * After lifeTime seconds the bullet triggers its Disappear animation. On entering any trigger it
 * spawns destroyEffect and destroys itself, damaging the object first if it is tagged Player.
 */
using UnityEngine;

public class EnemyBulletScript : MonoBehaviour {

	public float lifeTime = 3f;
    private float timer;

    private Animator anim;

    public GameObject destroyEffect;
	// Use this for initialization
	void Start () {
        timer = 0f;
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if (timer >= lifeTime) {
            anim.SetTrigger("Disappear");
        }
	}

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            // RequireReceiver makes Unity log an error if the Player has no BulletHurt method.
            other.SendMessage("BulletHurt", SendMessageOptions.RequireReceiver);
        }

        Instantiate(destroyEffect, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
