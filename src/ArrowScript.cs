/*
 * Enlarges the arrow 1.2 times in any frame where a beginning, moving or stationary touch lies
 * inside rect.
 */
using UnityEngine;

public class ArrowScript : MonoBehaviour {

    public Rect rect;

    private bool pressed;   // pressed flag

    private Vector3 scale1 = Vector3.one;
    private Vector3 scale2 = Vector3.one * 1.2f;

	void Start () {
        pressed = false;
	}
	
	void Update () {
        // The flag is reset every frame, so it reflects only current touches; ended or cancelled
        // touches never count.
        pressed = false;
        foreach (Touch t in Input.touches) {
            bool down = (t.phase == TouchPhase.Began) || (t.phase == TouchPhase.Moved) || (t.phase == TouchPhase.Stationary);
            if (!down) continue;

            // rect is tested in viewport coordinates, (0, 0) bottom left to (1, 1) top right.
            Vector3 p = Camera.main.ScreenToViewportPoint(new Vector3(t.position.x, t.position.y));
            if (rect.Contains(p)) {
                pressed = true;
                break;
            }
        }

        if (pressed) {
            transform.localScale = scale2;
        }
        else {
            transform.localScale = scale1;
        }
    }

    // is button pressed
    public bool IsPressed() {
        return pressed;
    }
}
