using UnityEngine;

public class WanderBulletScript : MonoBehaviour {
	//the distance in front of the bullet in 
	//which the circle will be centered
	public float circleDist = 2f;
	//the radius of the circle
	public float circleRad = 0.5f;
	//the bullet will turn to point at a point on the circle
	private float wanderAngle;
	//how fast to change wanderAngle
	public float wanderAngleChange = 10f;
	//how fast the bullet will aim to get if possible
	public float desiredVel = 3f;
	//the force limit to reach desiredVel
	public float maxForce = 1f;

	void Start () 
	{
		wanderAngle = Random.Range(0f, Mathf.PI*2f);
	}
	
	void FixedUpdate() 
	{
		Vector3 dir = rigidbody.velocity; 
		// A zero velocity normalizes to zero, so only the circle offset steers that step.
		dir.Normalize();
		dir = dir*circleDist;
		
		Vector3 dirAddCir = new Vector3(circleRad*Mathf.Cos(wanderAngle), 
										circleRad*Mathf.Sin(wanderAngle));
		// The wander angle changes by at most half of wanderAngleChange degrees per step, in
		// either direction.
		wanderAngle += wanderAngleChange*(Random.value - 0.5f)*Mathf.Deg2Rad;
		Vector3 newDir = dir + dirAddCir;
		newDir.Normalize();
	
		newDir *= desiredVel;
		// Steers toward the desired speed, capped at maxForce each step.
		Vector3 force = Vector3.ClampMagnitude(newDir - rigidbody.velocity, maxForce);
		rigidbody.AddForce(force);
	}
}
