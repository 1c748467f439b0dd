/*
 * On release, hides itself, shows the play button and freezes game time by setting timeScale to 0.
 */
using UnityEngine;

public class PauseButtonScript : MonoBehaviour {

    public ButtonScript button;

    public GameObject playButton;

    // Update is called once per frame
    void Update() {
        if (button.IsJustReleased()) {
            gameObject.SetActive(false);

            playButton.SetActive(true);
            Time.timeScale = 0f;
        }
    }
}
