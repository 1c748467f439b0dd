// Stand-in for the Unity 4 engine's object model (Object, GameObject, Component, Transform,
// MonoBehaviour). No engine runs here: Engine.cs plays the engine's part for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
    public string name;
    internal bool gone;

    // A destroyed object compares equal to null, as in the engine.
    internal virtual bool Gone { get { return gone; } }

    public static bool operator ==(Object a, Object b) {
        bool aNull = (object)a == null || a.Gone, bNull = (object)b == null || b.Gone;
        if (aNull || bNull) return aNull && bNull;
        return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return base.Equals(o); }
    public override int GetHashCode() { return base.GetHashCode(); }

    internal Object Clone() { return (Object)MemberwiseClone(); }

    /// <summary>
    /// Unity's Instantiate copies any Object, but this stub casts the original to GameObject, so
    /// passing a component or other asset throws InvalidCastException.
    /// </summary>
    public static Object Instantiate(Object original) {
        return Engine.Copy((GameObject)original);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject o = Engine.Copy((GameObject)original);
        o.transform.position = position;
        o.transform.rotation = rotation;
        return o;
    }

    public static void Destroy(Object o) { Destroy(o, 0f); }

    /// <summary>
    /// In Unity, destroying a component removes only that component; this stub casts to GameObject,
    /// so passing any other Object throws InvalidCastException.
    /// </summary>
    public static void Destroy(Object o, float t) {
        GameObject g = (GameObject)o;
        Engine.After(t, g, () => Engine.Kill(g));
    }
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public sealed class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    internal bool active = true;
    internal bool prefab;
    internal readonly List<Component> components = new List<Component>();
    private readonly Transform t;

    public GameObject(string name) {
        this.name = name;
        t = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get { return t; } }
    public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    public bool activeSelf { get { return active; } }

    public bool activeInHierarchy {
        get { return active && (t.parent == null || t.parent.gameObject.activeInHierarchy); }
    }

    public static GameObject Find(string name) {
        return Engine.Scene().FirstOrDefault(o => o.name == name);
    }

    public T GetComponent<T>() where T : Component {
        return (T)components.FirstOrDefault(c => c is T);
    }

    public T AddComponent<T>() where T : Component, new() {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        MonoBehaviour b = c as MonoBehaviour;
        if (b != null && Engine.Runs(b)) Engine.Call(b, "OnEnable");
        return c;
    }

    public void SetActive(bool value) {
        if (active == value) return;
        List<MonoBehaviour> before = Engine.Behaviours(this).Where(Engine.Runs).ToList();
        active = value;
        Engine.Switch(before, Engine.Behaviours(this));
    }

    public bool CompareTag(string tag) { return this.tag == tag; }

    public void SendMessage(string methodName, SendMessageOptions options) {
        SendMessage(methodName, null, options);
    }

    public void SendMessage(string methodName, object value = null,
                            SendMessageOptions options = SendMessageOptions.RequireReceiver) {
        bool received = false;
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
            received |= Engine.Call(b, methodName, value);
        }
        if (!received && options == SendMessageOptions.RequireReceiver) {
            System.Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }
}

public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    public Camera camera { get { return GetComponent<Camera>(); } }

    internal override bool Gone { get { return gameObject.gone; } }

    public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

    public void SendMessage(string methodName, SendMessageOptions options) {
        gameObject.SendMessage(methodName, options);
    }

    public void SendMessage(string methodName, object value = null,
                            SendMessageOptions options = SendMessageOptions.RequireReceiver) {
        gameObject.SendMessage(methodName, value, options);
    }

    // Called on the copy that Instantiate makes, for state that must not be shared.
    internal virtual void Copied() { }
}

/// <summary>
/// Position is kept relative to the parent's position; the parent's rotation and scale do not
/// move or scale its children in this stand-in.
/// </summary>
public class Transform : Component {
    public Vector3 localPosition;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    private Transform parentT;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 position {
        get { return parentT == null ? localPosition : parentT.position + localPosition; }
        set { localPosition = parentT == null ? value : value - parentT.position; }
    }

    public Vector3 eulerAngles {
        get { return rotation.eulerAngles; }
        set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
    }

    // Setting the parent keeps the world position, as the engine does.
    public Transform parent {
        get { return parentT; }
        set {
            Vector3 p = position;
            if (parentT != null) parentT.children.Remove(this);
            parentT = value;
            if (value != null) value.children.Add(this);
            position = p;
        }
    }

    /// <summary>
    /// Unity's Transform.Find also follows slash-separated paths down the hierarchy; this stub
    /// matches only the exact name of a direct child, so a path gives null.
    /// </summary>
    public Transform Find(string name) {
        return children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public Transform FindChild(string name) { return Find(name); }
}

public class MonoBehaviour : Component {
    internal bool started;

    public void Invoke(string methodName, float time) {
        Engine.After(time, gameObject, () => Engine.Call(this, methodName));
    }

    internal override void Copied() { started = false; }
}
}
