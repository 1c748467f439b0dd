using UnityEngine;

public class GScript : MonoBehaviour {

    private const string LAST_AVAILABLE = "Last Available";
	private const string CURRENT_ENEMY = "Current Enemy";
	private const string VICTORY = "Victory";
	
	public const string MENU_SCENE = "Menu";
	public const string MAIN_SCENE = "Main";
    public const string AD_SCENE = "AdScene";
    public const string END_SCENE = "TheEnd";
    public const string LOADING_SCENE = "Loading";

    private int lastEnemy;     // index of last enemy = enemiesNum - 1
	
	private int victory;
    private int lastAvailable;
    private int currentEnemy;

    /// <summary>
    /// currentEnemy runs up to enemiesNum - 1, so GMScript.enemies needs at least this many
    /// entries.
    /// </summary>
    private int enemiesNum = 9;

	// Use this for initialization
	void Start () {
        lastEnemy = enemiesNum - 1;

        // Missing keys read as 0, so a fresh install starts at enemy 0 with only that enemy
        // unlocked.
        lastAvailable = PlayerPrefs.GetInt(LAST_AVAILABLE);
		currentEnemy = PlayerPrefs.GetInt(CURRENT_ENEMY);
		victory = PlayerPrefs.GetInt(VICTORY);
	}

    private void _SetCurrentEnemy(int i) {
        currentEnemy = i;
		// Each setter writes straight to PlayerPrefs, so the value carries into the next scene.
		PlayerPrefs.SetInt(CURRENT_ENEMY, currentEnemy);
    }

    private void _SetLastAvailable(int i) {
        lastAvailable = i;
        PlayerPrefs.SetInt(LAST_AVAILABLE, lastAvailable);
    }

	private void _SetVictory(bool b) {
		victory = b ? 1 : 0;
		PlayerPrefs.SetInt(VICTORY, victory);
	}

    public bool Next() {
        // At the last enemy nothing changes, and false tells the caller to go to the end scene.
        if (currentEnemy < lastEnemy) {
            _SetCurrentEnemy(currentEnemy + 1);

            // lastAvailable only grows here, so replaying an earlier enemy keeps later ones
            // unlocked.
            if (currentEnemy > lastAvailable) {
                _SetLastAvailable(currentEnemy);
            }

            // not all enemies, show ad
            return true;
        }

        // all enemies, go to end
        return false;
    }

    public bool IsAllEnemiesOpened() {
        return lastAvailable == lastEnemy;
    }

    // get index of last available enemy
    public int GetLastAvailable() {
        return lastAvailable;
    }

    // get index of current enemy
    public int GetCurrentEnemy() {
        return currentEnemy;
    }

    // get number of enemies
    public int GetEnemiesNum() {
        return enemiesNum;
    }

    // set current enemy index; 0 <= i <= lastAvailable
    public void SetCurrentEnemy(int i) {
        // Out-of-range indices are ignored without any error.
        if (i >= 0 && i <= lastAvailable) {
            _SetCurrentEnemy(i);
        }
    }

	// set victory
	public void SetVictory() { _SetVictory(true); }

	// get victory
	public bool GetVictory() { return victory == 1; }

	// clear all
	public void ClearProgress() {
		// Resets the index, the unlocks and the victory flag together, and saves all three.
		_SetCurrentEnemy(0);
        _SetLastAvailable(0);
		_SetVictory(false);
	}

	// Make all enemies available for play
	public void OpenAll() {
		// Leaves currentEnemy and victory unchanged.
		_SetLastAvailable(lastEnemy);
    }

	// load game with ad
	public static void LoadGameWithAd() {
		// AdScene goes on to Main after the ad, or straight away when no ad is cached.
		Application.LoadLevel(AD_SCENE);
	}
}
