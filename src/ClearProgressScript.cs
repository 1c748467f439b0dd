using UnityEngine;

public class ClearProgressScript : MonoBehaviour {

	public ButtonScript button;
	public GScript g;

	// Update is called once per frame
	void Update () {
		// Clears saved progress, then reloads the menu so it shows the reset state.
		if (button.IsJustReleased()) {
			g.ClearProgress();
			Application.LoadLevel(GScript.MENU_SCENE);
		}
	}
}
