using UnityEngine;

public class HomingBulletScript : MonoBehaviour {

    // desired velocity
    public float desiredVel = 10f;

    // max seeking force
    public float maxForce = 5f;

    private GameObject player;

    Animator anim;

    // Use this for initialization
    void Start () {
        player = GameObject.Find("Player");
        anim = GetComponent<Animator>();
	}
	
    // Called every physic's step
    void FixedUpdate () {
        // Destroyed objects compare equal to null. From then on Disappear is triggered every
        // physics step.
        if (player == null) {   // if player is dead
            anim.SetTrigger("Disappear");
        }
        else {   // if player alive, go to him
            // desired velocity
            Vector3 v = player.transform.position - transform.position;
            // At zero distance Normalize yields a zero vector, so the bullet only brakes.
            v.Normalize();
            v *= desiredVel;

            // steering = desired - current
            Vector3 steering = v - rigidbody.velocity;
        
            // cut into max seeking force
            steering = Vector3.ClampMagnitude(steering, maxForce);
        
            // and apply
            rigidbody.AddForce(steering, ForceMode.Force);
        }
	}
}
