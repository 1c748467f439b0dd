/*
 * Returns a random enemy firing clip; the int form of Random.Range excludes its maximum.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {
	public AudioClip[] enemyFire;
	
	public AudioClip GetEnemyFire()
	{
		return enemyFire[Random.Range(0, enemyFire.Length)];
	}
}
