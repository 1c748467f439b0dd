using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public float maxHealth = 10f;
	private float health;
	//how much each of the damages will do
	public float bulletDamage = 5f;
	public float wormDamage = 10f;
	public float enemyDamage = 20f;
	//how forceful each of the forces imparted will be
	public float hforce = 1f;
	public float vforce = 1f;
	public float wormForce = 20f;
	public float bulletVel = 12f;
	//displays health
	public HealthBarScript healthBar;
	//starting position of bullets fired
	private Transform bulletPos;
	//prefab being fired
	public GameObject bulletPrefab;
	//interval during which the player can't fire bullet
	public float fireInterval = 0.5f;
	//interval between latest bullet & iteration/update/frame
	private float fireTimer;
	private Animator anim;
	//visual representations of Arrow control buttons on the hud
	public ArrowScript leftArrow;
	public ArrowScript rightArrow;
	public ArrowScript upArrow;
	//sounds when hurt, etc.
	public AudioClip bulletHurtSnd;
	public AudioClip wormHurtSnd;
	public AudioClip enemyHurtSound;

	void Start () 
	{
		anim = GetComponent<Animator>();
		health = maxHealth;
		bulletPos = transform.FindChild("BulletPos");
		fireTimer = 0f;
	}
	
	//bonus health for clearing wave
	public void ResetHealth()
	{
		health = maxHealth;
		UpdateHealthBar();
	}
	
	//part of the physics engine; use for moving
	//the Rigidbody component of this object
	void FixedUpdate()  
	{
		if(IsAlive())
		{
			Move();
			Fire ();
		}
		else if(rigidbody.constraints != RigidbodyConstraints.None)
		{
			rigidbody.useGravity = true;
			rigidbody.constraints = RigidbodyConstraints.None;
			// Knocks the body backward and tumbles it randomly as the death effect.
			rigidbody.AddForce(Vector3.back*5f, ForceMode.Impulse);
			Vector3 randTorque = new Vector3(Random.Range(-10f, 10f), 
											Random.Range(-10f, 10f), 
											Random.Range(-10f, 10f));
			rigidbody.AddTorque(randTorque, ForceMode.Impulse);
			// The dead player is removed five seconds later.
			Destroy(gameObject, 5f);
		}
	}
	
	//called from FixedUpdate when the player is alive
	//allows for player to move the player up, left
	//or right
	private void Move()
	{
		bool up = Input.GetKey(KeyCode.UpArrow) || upArrow.IsPressed();
		bool left = Input.GetKey(KeyCode.LeftArrow) || leftArrow.IsPressed();
		bool right = Input.GetKey(KeyCode.RightArrow) || rightArrow.IsPressed();
		
		//reenables physics for the player in the
		//case that they jump off screen then move
		if(!rigidbody.useGravity)
		{
			if(left || up || right)
			{
				rigidbody.useGravity = true;
			}
		}
		
		//calculates the direction the player should be moving and
		//applies force using Rigidbody component
		Vector3 move = new Vector3();
		if(up)
		{
			// Up sets vertical force rather than adding to it; left and right cancel each other
			// when both are held.
			move.y = vforce;
		}
		if(left)
		{
			move.x -= hforce;
		}
		if(right)
		{
			move.x += hforce;
		}
		rigidbody.AddForce(move);
	}
	
	//called from FixedUpdate when player is alive
	//fires a bullet automatically every fireInterval
	private void Fire()
	{
		fireTimer += Time.deltaTime;
		// Subtracting the interval keeps the leftover time, so the fire rate does not drift with
		// step length.
		if(fireTimer >= fireInterval)
		{
			fireTimer -= fireInterval;
			GameObject o = Instantiate(bulletPrefab) as GameObject;
			o.transform.position = bulletPos.position;
			o.rigidbody.AddForce(Vector3.right*bulletVel, ForceMode.Impulse);
		}
	}
	
	//called from another object with remote function
	//name Hurt as well as one of the hurt codes below
	//if not triggered then the player will just take
	//damage with no special effects
	public void Hurt(float damage)
	{
		// Dead players take no further damage and do not retrigger animations.
		if(IsAlive())
		{
			health -= damage;
			// Health reaching exactly zero plays the death animation, matching IsAlive.
			if(health > 0)
			{
				anim.SetTrigger("Hurt");
			}
			else
			{
				anim.SetTrigger("Death");
			}
			UpdateHealthBar();
		}
	}
	
	//called when health is changed
	private void UpdateHealthBar()
	{
		// Passes health as a fraction of maxHealth; it can go below zero when a hit overshoots.
		healthBar.SetHealth(health/maxHealth);
	}
	
	//called from another object with remote function
	//name WormHurt
	public void WormHurt() 
	{
		// With default values a worm hit equals full health, so it kills outright.
		Hurt(wormDamage); 
		rigidbody.AddForce(Vector3.up*wormForce, ForceMode.Impulse);
		AudioSource.PlayClipAtPoint(wormHurtSnd, transform.position);
	}
	
	//called from another object with remote function
	//name BulletHurt
	public void BulletHurt() 
	{
		Hurt(bulletDamage); 
		AudioSource.PlayClipAtPoint(bulletHurtSnd, transform.position, 0.5f);
	}
	
	//called from another object with remote function
	//name EnemyHurt
	public void EnemyHurt() 
	{
		Hurt(enemyDamage); 
		AudioSource.PlayClipAtPoint(enemyHurtSound, transform.position);
	}
	
	//getter for health
	public float Health()
	{
		return health;
	}
	
	//true if still alive, false if dead
	public bool IsAlive()
	{
		return health > 0;
	}
}
