using UnityEngine;

public class Star02Script : MonoBehaviour 
{
	public GScript g;
	
	//hides itself if won last time
	void Start () 
	{
		// Hides this star when the last result was a win; only the victory star shows then.
		if(g.GetVictory())
		{
			gameObject.SetActive(false);
		}
	}
}
