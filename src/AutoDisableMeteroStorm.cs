using UnityEngine;

public class AutoDisableMeteroStorm : MonoBehaviour
{
    private ParticleSystem _particleSystem;

    // Use this for initialization
    void Start()
    {
        _particleSystem = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        // Hides the object on the first frame the system is not playing. That includes a system
        // that never started.
        if (_particleSystem.isPlaying)
        {
            return;
        }
        gameObject.SetActive(false);
    }

    private void OnParticlesCollision(GameObject collision)
    {
        print("aaaa == " + collision.name);
    }
}
