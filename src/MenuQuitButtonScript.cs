using UnityEngine;

public class MenuQuitButtonScript : MonoBehaviour {

	public ButtonScript button;

    // To disable button with Unity android template
    // Unity on android show software navigation bar

    void Start() {
        // Hidden at start, so the Quit branch below runs only if something re-enables this object.
        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update () {
        if (button.IsJustReleased()) {
            Application.Quit();
        }
	}
}
