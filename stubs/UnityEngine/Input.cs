// Stand-in for the Unity 4 engine's input, screen and camera (Input, Touch, KeyCode, Screen, Camera).
// The host sets the keys, the mouse and the touches before each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum KeyCode {
    None = 0, Return = 13, Escape = 27, Space = 32, C = 99, N = 110, O = 111, P = 112, R = 114,
    UpArrow = 273, RightArrow = 275, LeftArrow = 276
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
    public Vector2 position;
    public TouchPhase phase;
}

public static class Input {
    private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    private static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
    private static bool mouse, mouseBefore;

    // Screen pixels from the bottom left.
    public static Vector3 mousePosition { get; set; }
    public static Touch[] touches { get; set; } = new Touch[0];

    public static bool GetKey(KeyCode key) { return held.Contains(key); }
    public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
    public static bool GetMouseButton(int button) { return button == 0 && mouse; }
    public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mouseBefore; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mouseBefore; }

    public static void SetKey(KeyCode key, bool down) {
        if (down) held.Add(key);
        else held.Remove(key);
    }

    public static void SetMouse(bool down, Vector3 position) {
        mouse = down;
        mousePosition = position;
    }

    internal static void EndFrame() {
        heldBefore.Clear();
        heldBefore.UnionWith(held);
        mouseBefore = mouse;
    }

    internal static void Clear() {
        held.Clear();
        EndFrame();
        touches = new Touch[0];
    }
}

public static class Screen {
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
}

/// <summary>
/// A perspective camera looking along +z from its position, with a 60 degree vertical field of
/// view. rect is its viewport rect on the screen.
/// </summary>
public class Camera : Component {
    public Rect rect = new Rect(0f, 0f, 1f, 1f);
    public float fieldOfView = 60f;

    public static Camera main {
        get {
            return Engine.Scene().Where(o => o.CompareTag("MainCamera"))
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
        }
    }

    public Vector3 ScreenToViewportPoint(Vector3 p) {
        return new Vector3((p.x / Screen.width - rect.x) / rect.width, (p.y / Screen.height - rect.y) / rect.height, p.z);
    }

    // z is the distance from the camera.
    public Vector3 ViewportToWorldPoint(Vector3 p) {
        float h = p.z * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
        float w = h * rect.width * Screen.width / (rect.height * Screen.height);
        return transform.position + new Vector3((2f * p.x - 1f) * w, (2f * p.y - 1f) * h, p.z);
    }
}
}
