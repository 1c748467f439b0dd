using UnityEngine;

public class MenuPlayButtonScript : MonoBehaviour {

	public ButtonScript button;
	
	// Update is called once per frame
	void Update () {
		if (button.IsJustReleased()) {
			// Loads the main scene directly, without passing through the ad scene.
			Application.LoadLevel(GScript.MAIN_SCENE);
		}
	}
}
