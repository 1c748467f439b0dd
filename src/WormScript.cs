using UnityEngine;

public class WormScript : MonoBehaviour 
{
	void Start () 
	{
		//choose an animation randomly and give my animator a rotatation
		//randomly. This will make the group have a random look every
		//time the scene is loaded
		Animator anim = GetComponent<Animator>();
		// The integer Range excludes 4, so AnimID is 1, 2 or 3.
		anim.SetInteger("AnimID", Random.Range(1, 4));
		transform.rotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
	}
}
