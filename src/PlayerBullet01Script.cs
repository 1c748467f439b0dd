/*
 * Grows a bullet quickly after it spawns, then shrinks it and lowers its damage until it expires.
 * On any trigger contact it hurts enemies, plays a hit sound, spawns an effect and destroys
 * itself.
 */
using UnityEngine;

public class PlayerBullet01Script : MonoBehaviour {
	public GameObject destroyEffect;
	public float lifeTime = 3f;
	public float growthTime = 0.2f;
	public float minScale = 0.1f;
	public float maxScale = 1f;
	public AudioClip hitSnd;
	
	const float MAX_DAMAGE = 10f;
	private float damage = MAX_DAMAGE;
	private float timer;

	void Start () 
	{
		transform.rotation = Random.rotation;
		transform.localScale = Vector3.one * minScale;
	}
	
	void FixedUpdate () 
	{
		timer += Time.deltaTime;
		// Damage falls linearly with age: with lifeTime 3, at 1.5 s it is 10 × 0.5 = 5.
		damage = MAX_DAMAGE*(1 - timer/lifeTime);
		float scale;
		if(timer < growthTime)
		{
			scale = Mathf.SmoothStep(minScale, maxScale, timer/growthTime);
		}
		else
		{
			// After growthTime, the scale eases from maxScale back to minScale over the rest of
			// the lifetime.
			scale = Mathf.SmoothStep(maxScale, minScale, (timer - growthTime)/(lifeTime - growthTime));
		}
		transform.localScale = Vector3.one * scale;
		if(timer >= lifeTime)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Enemy"))
		{
			other.SendMessage("Hurt", damage, SendMessageOptions.DontRequireReceiver);
		}
		// Later hits sound quieter and leave briefer effects.
		float proportion = timer/lifeTime;
		AudioSource.PlayClipAtPoint(hitSnd, transform.position, Mathf.Lerp(1f, 0.1f, proportion));
		GameObject o = Instantiate(destroyEffect) as GameObject;
		o.transform.position = transform.position;
		o.SendMessage("SetLifeTime", Mathf.Lerp(0.3f, 0.1f, proportion));
		Destroy(gameObject);
	}
}
