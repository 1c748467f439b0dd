/*
 * Resets Time.timeScale to 1 so the menu runs at normal speed.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {



	void Start () 
	{
		Time.timeScale = 1f;
	}
	

}
