// Stand-in for the Unity 4 engine's physics (Rigidbody, colliders, Physics). Each fixed step moves
// the non-kinematic bodies under gravity, forces and drag, then reports the contacts of sphere
// colliders as messages. There is no collision response.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public enum ForceMode { Force = 0, Impulse = 1 }

public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotation = 112 }

public class Rigidbody : Component {
    public float mass = 1f;
    public float drag;
    public bool useGravity = true;
    public bool isKinematic;
    public Vector3 velocity;
    public Vector3 angularVelocity;
    public RigidbodyConstraints constraints;
    private Vector3 force;
    private Vector3 torque;

    public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) {
        if (isKinematic) return;
        if (mode == ForceMode.Impulse) velocity += f / mass;
        else force += f;
    }

    /// <summary>
    /// Unity applies an impulse torque through the body's inertia tensor; this stub divides it by
    /// mass instead.
    /// </summary>
    public void AddTorque(Vector3 t, ForceMode mode = ForceMode.Force) {
        if (isKinematic) return;
        if (mode == ForceMode.Impulse) angularVelocity += t / mass;
        else torque += t;
    }

    internal void Step(float dt) {
        if (!isKinematic) {
            velocity += (force / mass + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity += torque / mass * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            if ((constraints & RigidbodyConstraints.FreezeRotation) != 0) angularVelocity = Vector3.zero;
            transform.position += velocity * dt;
            if (angularVelocity.magnitude > 0f) {
                transform.eulerAngles += angularVelocity * (dt * Mathf.Rad2Deg);
            }
        }
        force = Vector3.zero;
        torque = Vector3.zero;
    }
}

public class Collider : Component {
    public bool isTrigger;
}

public class SphereCollider : Collider {
    public float radius = 0.5f;
}

public class Collision {
    public GameObject gameObject { get; internal set; }
}

public static class Physics {
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    private static readonly bool[,] ignored = new bool[32, 32];
    internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
        ignored[layer1, layer2] = ignore;
        ignored[layer2, layer1] = ignore;
    }

    /// <summary>
    /// Unity tests every collider shape and also sends OnCollisionStay, OnCollisionExit and
    /// OnTriggerExit; this stub tests only SphereColliders and sends only the enter messages and
    /// OnTriggerStay.
    /// </summary>
    internal static void Step(float dt) {
        List<GameObject> scene = Engine.Scene().ToList();
        foreach (GameObject o in scene) {
            Rigidbody r = o.GetComponent<Rigidbody>();
            if (r is not null) r.Step(dt);
        }
        List<SphereCollider> cs = scene.Select(o => o.GetComponent<SphereCollider>()).Where(c => c is not null).ToList();
        Vector3[] at = cs.Select(c => c.transform.position).ToArray();
        // A sphere's radius grows with the largest component of its object's scale.
        float[] r2 = cs.Select(c => {
            Vector3 s = c.transform.localScale;
            return c.radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
        }).ToArray();
        bool[] body = cs.Select(c => c.rigidbody is not null).ToArray();
        HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < cs.Count; i++) {
            for (int j = i + 1; j < cs.Count; j++) {
                SphereCollider a = cs[i], b = cs[j];
                if ((!body[i] && !body[j]) || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                if (Vector3.Distance(at[i], at[j]) > r2[i] + r2[j]) continue;
                touching.Add((a, b));
                bool fresh = !contacts.Contains((a, b));
                if (a.isTrigger || b.isTrigger) {
                    if (fresh) Send(a, b, "OnTriggerEnter");
                    Send(a, b, "OnTriggerStay");
                }
                else if (fresh) {
                    Send(a, b, "OnCollisionEnter");
                }
            }
        }
        contacts = touching;
    }

    // Both objects get the message: triggers with the other's collider, collisions with a Collision.
    private static void Send(Collider a, Collider b, string message) {
        foreach (Collider[] p in new[] { new[] { a, b }, new[] { b, a } }) {
            object arg = message == "OnCollisionEnter" ? new Collision { gameObject = p[1].gameObject } : (object)p[1];
            foreach (MonoBehaviour m in p[0].gameObject.components.OfType<MonoBehaviour>().ToList()) {
                Engine.Call(m, message, arg);
            }
        }
    }
}
}
