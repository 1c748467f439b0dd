using UnityEngine;

public class OpenAllButtonScript : MonoBehaviour {

	public ButtonScript button;
	public GScript g;
	// Update is called once per frame
	void Update () {
		if (button.IsJustReleased()) {
			// Unlocks every enemy, then reloads the menu to show them.
			g.OpenAll();
			Application.LoadLevel(GScript.MENU_SCENE);
		}
	}
}
