/*
 * Shoots along the forward axis: while a raycast hits, a timer counts up to fireRate, then a
 * Panel-tagged hit takes damage and a hit effect spawns facing the surface normal; a repeating
 * invoke compounds the damage.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    private Transform[] muzzles = new Transform[2];

    [Header("Shooting")]
    public float spread = 0.05f;
    public float fireRate = 0.2f;

    [Header("Damage")]
    public float damage = 0.1f;
    public float damageMultiplier = 1.3f;
    public float increaseDamageTime = 10f;

    [Header("Items")]
    public GameObject hitEffect;
    float timer;
    int id;
    RaycastHit hit;

    void Start()
    {
        for (int i = 0; i < 2; i++)
        {
            // Needs at least two child transforms, or GetChild throws.
            muzzles[i] = transform.GetChild(i);
        }
        InvokeRepeating("IncreaseDamage", increaseDamageTime, increaseDamageTime);
    }

    void IncreaseDamage()
    {
        // Compounds: with the defaults 0.1 becomes 0.13 after 10 seconds and 0.169 after 20.
        damage *= damageMultiplier;
    }

    void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            // Counts only while the ray hits something.
            timer += Time.deltaTime;
            if (timer >= fireRate)
            {
                if (hit.transform.tag == "Panel")
                {
                    hit.transform.GetComponent<DamagePanel>().TakeDamage(damage);
                }
                Instantiate(hitEffect, hit.point, Quaternion.LookRotation(hit.normal));
                id = id == 0 ? 1 : 0;
                timer = 0f;
            }
        }
    }
}
