/*
 * Runs one fight: on start it spawns the enemy at GScript's current index at this position and
 * links it to the health bar. Each frame it shows restart if the player is gone or dead. Once the
 * enemy is gone with the player alive, it freezes time and shows only Next, or after the last
 * enemy it records victory and loads the end scene.
 */
using UnityEngine;

public class GMScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        player = GameObject.Find("Player").GetComponent<PlayerController>();

        GameObject gObj = GameObject.Find("G");
        if (gObj != null) g = gObj.GetComponent<GScript>();

        Time.timeScale = 1f;
        MakeEnemy();
	}

    void Update () {
	    if (!PlayerExists()) {
            restartButton.SetActive(true);
        }

        // A destroyed enemy compares equal to null; the Next check stops this from advancing
        // twice.
        if (e == null && PlayerExists() && !nextButton.activeInHierarchy) {
            if (g.Next()) {
                Time.timeScale = 0f;
                restartButton.SetActive(false);
                exitButton.SetActive(false);
                pauseButton.SetActive(false);
                playButton.SetActive(false);
                nextButton.SetActive(true);
            }
            else {
                g.SetVictory();
                Application.LoadLevel(GScript.END_SCENE);
            }
        }
	}

    private void MakeEnemy() {
        // make enemy
        e = Instantiate(enemies[g.GetCurrentEnemy()]) as GameObject;
        e.SendMessage("Move", transform.position);
        e.SendMessage("SetHealthBar", enemyHealthBar);
        AudioSource.PlayClipAtPoint(enemySound, transform.position);
    }

    private bool PlayerExists() {
        return (player != null) && player.IsAlive();
    }

    // notify
    public void OnEnemyDead() {
    }

    public GameObject restartButton;
    public GameObject exitButton;
    public GameObject pauseButton;
    public GameObject playButton;
    public GameObject nextButton;

    public HealthBarScript enemyHealthBar;
    public AudioClip enemySound;

    public GameObject[] enemies;

    private GScript g;

    private PlayerController player;
    private GameObject e;
}
