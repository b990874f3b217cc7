/*
 * Restarts its particle system every 0.6 seconds for as long as the component is running, using a
 * looping coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyLoadingParticles : MonoBehaviour
{
    private ParticleSystem sys;

    // Start is called before the first frame update
    void Start()
    {
        sys = GetComponent<ParticleSystem>();
        StartCoroutine("Play");
    }

    IEnumerator Play()
    {
        while (true)
        {
            // Stopping before Play makes each burst start over from the beginning.
            sys.Stop();
            sys.Play();
            print("Particles");
            yield return new WaitForSeconds(.6f);
        }
    }

    public void ShootEnemy()
    {
        print("SADAD");
    }
}
