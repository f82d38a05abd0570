/*
 * Plays one randomly chosen ricochet clip on spawn and destroys itself after five seconds.
 */
using UnityEngine;

public class HitEffect : MonoBehaviour
{
    public AudioClip[] ricochets;

    void Start()
    {
        GetComponent<AudioSource>().PlayOneShot(ricochets[Random.Range(0, ricochets.Length)]);
        Destroy(gameObject, 5f);
    }
}
