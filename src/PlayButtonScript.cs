using UnityEngine;

public class PlayButtonScript : MonoBehaviour {

	public ButtonScript button;

	public GameObject pauseButton;

	// Update is called once per frame
	void Update () {
		if (button.IsJustReleased()) {
			gameObject.SetActive(false);
			
			pauseButton.SetActive(true);
			// Mirror of the pause button: swaps back and restores normal time.
			Time.timeScale = 1f;
		}
	}
}
