/*
 * Lays out one button per enemy in a grid under this object, marks the current one with a halo and
 * its Select animation, and on a click or touch inside the viewport rect maps the point to a grid
 * cell, switching the selection and storing it back in GScript.
 */
using UnityEngine;

public class EnemySelectScript : MonoBehaviour {
	public int width = 3;
	public float hdist = 1;
	public float vdist = 1;
	private int selectedButton = -1;
	private int lastButton = -1;
	//private set in script
	private float height;
	public GameObject unknownEnemy;
	public GameObject[] enemies;
	private GameObject[] buttons;
	private int buttonNum;
	private GScript g;
	private Transform halo;
	
	public Rect rect; //percentage of viewport
	public AudioClip buttonSound; 
	
	void Start() {
		g = GameObject.Find("G").GetComponent<GScript>();
		halo = transform.Find("Halo");
		
		selectedButton = g.GetCurrentEnemy();
		lastButton = g.GetLastAvailable();
		buttonNum = g.GetEnemiesNum();
		
		buttons = new GameObject[buttonNum];
		
		// Button i sits at column i%width and row i/width, rows stepping down; with width 3, i=4
		// is one hdist right and one vdist down.
		for(int i=0; i<buttonNum; i++) {
			Vector3 pos = transform.position;
			pos.x += (i%width * hdist);
			pos.y -= (i/width * vdist);
			
			GameObject enemy;
			// Indices above lastButton show unknownEnemy instead, and CheckID refuses them.
			if(i <= lastButton) {
				enemy = Instantiate(enemies[i], pos, Quaternion.identity) as GameObject;
			}
			
			else {
				enemy = Instantiate(unknownEnemy) as GameObject; //unknown enemy
				enemy.transform.position = pos;
			}
			
			enemy.transform.parent = gameObject.transform; //so can rotate the parent and the children will follow
			buttons[i] = enemy;
		}
		
		UpdateSelectedButton();
		
		// Ceiling division: 7 buttons at width 3 gives 2, then 3 rows; FindID needs this for row
		// height.
		height = buttonNum/width; //# of rows
		if(buttonNum % width > 0) //if there are remainder, row+1
			height++;
	}
	
	void UpdateSelectedButton() {
		buttons[selectedButton].SendMessage("Select"); //instruct selected animation to play
		Vector3 pos = buttons[selectedButton].transform.position;
		halo.position = new Vector3(pos.x, pos.y, halo.position.z);
	}
	
	void Update() {
		int id = -1;
		if(Input.GetMouseButtonDown(0)) {
			id = FindID(Input.mousePosition);
		}
		
		// Touches are tried only when the mouse gave no selectable id, and the first began touch
		// with one wins.
		if(!CheckID(id)) {
			foreach(Touch t in Input.touches) {
				if(t.phase == TouchPhase.Began) {
					id = FindID(t.position);
					
					if(CheckID(id))
						break;
				}
			}
		}
		
		if(CheckID(id)) {
			buttons[selectedButton].SendMessage("Unselect");
			selectedButton = id;
			UpdateSelectedButton();
			g.SetCurrentEnemy(selectedButton);
			AudioSource.PlayClipAtPoint(buttonSound, transform.position);
		}
	}
	
	private bool CheckID(int id) {
		return (id >= 0 && id <= lastButton);
	}
	
	private int FindID(Vector3 v) {
		Vector3 screen = Camera.main.ScreenToViewportPoint(v);

		if(rect.Contains(screen)) {
			int x = Mathf.FloorToInt((screen.x - rect.x)/(rect.width/width));
			// Rows count down from the rect's top because viewport y rises; rect
			// (0.1,0.1,0.6,0.6), width 3, 3 rows and point (0.5,0.5) give x 2, y 1, id 5.
			int y = Mathf.FloorToInt((rect.y + rect.height - screen.y)/(rect.height/height));
			
			return y*width + x;
		}
		return -1; //out of range
	}
}
