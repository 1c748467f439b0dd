using UnityEngine;

public class VictoryStarScript : MonoBehaviour 
{
	public GScript g;
	
	//initializes if won last time
	void Start () 
	{
		// Stays visible only when the last result was a win.
		if(!g.GetVictory())
		{
			gameObject.SetActive(false);
		}
	}
}
