/*
 * Base for enemy fire patterns. Start finds the player, the GM's Sounds and the child BulletPos.
 * StartFire clears finished and runs the subclass setup. Fire spawns bullets through OnFire and
 * plays the shot sound.
 */
using UnityEngine;

public abstract class FireBase : MonoBehaviour {

    protected GameObject player;
    protected Transform bulletPos;
    protected EnemyScript e;
    protected bool finished;

    private Sounds snd;

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player");
        // Starts true, so a pattern reads as idle until StartFire.
        finished = true;

        snd = GameObject.Find("GM").GetComponent<Sounds>();

        bulletPos = transform.Find("BulletPos");
        e = GetComponent<EnemyScript>();
	}

    public void StartFire() {
        finished = false;
        OnStartFire();
    }

    protected abstract void OnStartFire();
    protected abstract void OnFire();

    protected void Fire() {
        OnFire();

        AudioSource.PlayClipAtPoint(snd.GetEnemyFire(), transform.position, 0.5f);
    }

    public bool IsFinished() {
        return finished;
    }
}
