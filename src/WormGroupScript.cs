using UnityEngine;

public class WormGroupScript : MonoBehaviour {
	//how long to wait after the player hits a worm
	//until they can hit another
	private float notDangerTime = 1f;
	//how long since player hit a worm
	private float timer;
	//can the player hit a worm
	private bool danger;
	
	//initialize danger state
	void Start () 
	{
		danger = true;
	}
	
	//increment timer and let player hit a worm
	//if the right time has passed since a hit
	void Update ()
	{
		if(!danger)
		{
			timer += Time.deltaTime;
			if(timer >= notDangerTime)
			{
				danger = true;
			}
		}
	}
	
	//when the player is overlapping with me
	//and I'm in "danger mode" (read "I can hurt them")
	//hurt the player and let them go into "safe mode"
	void OnTriggerStay (Collider other) 
	{
		if(danger && other.CompareTag("Player"))
		{
			// Requires a WormHurt receiver on the player; SendMessage without options reports an
			// error otherwise.
			other.SendMessage("WormHurt");
			danger = false;
			timer = 0;
		}
	}
}
