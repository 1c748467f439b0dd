using UnityEngine;

/// <summary>
/// Holds DestrObj, which destroys the whole game object this script is on.
/// </summary>
public class DestroyScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void DestrObj () {
        Destroy(gameObject);
    }
}
