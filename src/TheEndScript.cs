using UnityEngine;

public class TheEndScript : MonoBehaviour {
	//time until end screen disappears
	public float t = 7f;
	
	void Start () 
	{
		Time.timeScale = 1f;
		// Time scale is reset first because Invoke waits in scaled time.
		Invoke("GoToMenu", t);
	}
	
	void GoToMenu()
	{
		Application.LoadLevel(GScript.MENU_SCENE);
	}
}
