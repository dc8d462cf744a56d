/*
 * A pooled particle effect: each spawn restarts its ParticleSystem, and Update returns it to
 * PoolBoss after moveTime seconds.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class jumpParticleSpecialDespawnHandle : MonoBehaviour {
	private float timerCount;
    public float moveTime = 1f;
	// Use this for initialization
	void Start () {
		timerCount = 0;
	}

	void OnEnable(){
		// The timer is reset on each spawn so a reused object gets its full moveTime again.
		timerCount = 0;
		if (gameObject.GetComponent<ParticleSystem> ().isPlaying) {
			gameObject.GetComponent<ParticleSystem>().Stop();
		}
		gameObject.GetComponent<ParticleSystem>().Play();
	}
	void OnDisable(){
		timerCount = 0;
		if(gameObject.GetComponent<ParticleSystem>().isPlaying){
			gameObject.GetComponent<ParticleSystem>().Stop();
		}
	}
	// Update is called once per frame
	void Update () {
		timerCount += Time.deltaTime;
		if (timerCount > this.moveTime){
			PoolBoss.Despawn(transform);
		}
	}
}
