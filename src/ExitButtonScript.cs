using UnityEngine;

public class ExitButtonScript : MonoBehaviour {

	public ButtonScript button;
	// Update is called once per frame
	void Update () {
		if (button.IsJustReleased()) {
			// Acting on release means one tap loads the menu once.
			Application.LoadLevel(GScript.MENU_SCENE);
		}
	}
}
