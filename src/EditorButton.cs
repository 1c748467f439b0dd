using UnityEngine;

public class EditorButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Hides its own game object on its first frame. Start runs only once.
		gameObject.SetActive(false);
	}
}
