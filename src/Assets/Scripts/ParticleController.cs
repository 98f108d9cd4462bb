using UnityEngine;

//* On every particle object that ParticleManager spawns (and on effect prefabs such as the shotgun flash)
public class ParticleController : MonoBehaviour
{
    public void RemoveParticleSelf(float delay)
    {
        Invoke("RemoveParticle", delay);
    }

    public void RemoveParticle()
    {
        Destroy(gameObject);
    }
}
