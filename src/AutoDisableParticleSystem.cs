using UnityEngine;

public class AutoDisableParticleSystem : MonoBehaviour
{
    private ParticleSystem _particleSystem;
	// Use this for initialization
	public void Start ()
	{
	    _particleSystem = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	public void Update ()
	{
	    if (_particleSystem.isPlaying)
	    {
	        return;
	    }
	    // Deactivates the object as soon as its particle system stops playing.
	    gameObject.SetActive(false);
	}
}
