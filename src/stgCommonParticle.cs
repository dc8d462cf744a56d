/*
 * Restarts the attached ParticleSystem from the beginning each time the object is enabled, and
 * stops it when disabled, so a reused instance replays its full effect.
 */
using UnityEngine;
public class stgCommonParticle : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        if (gameObject.GetComponent<ParticleSystem>().isPlaying)
            gameObject.GetComponent<ParticleSystem>().Stop();

        gameObject.GetComponent<ParticleSystem>().Play();
    }

    void OnDisable()
    {
        if (gameObject.GetComponent<ParticleSystem>().isPlaying)
            gameObject.GetComponent<ParticleSystem>().Stop();
    }
}
