/*
 * Keeps a panel's health between 0 and 1 and writes 1 minus health to the material's "_Damage"
 * float. At zero health the panel is unparented and given a Rigidbody so it falls, and it is
 * destroyed once below y 0.
 */
using UnityEngine;

public class DamagePanel : MonoBehaviour
{
    public float health = 1f;

    Renderer rend;
    Rigidbody rBody;

    // Start is called before the first frame update
    void Start()
    {
        rend = this.GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.transform.position.y < 0)
        {
            Destroy(this.gameObject);
        }
    }

    public void TakeDamage(float dmg)
    {
        health -= dmg;

        if (health < 0)
        {
            health = 0;
        }

        // For example, health 0.25 gives "_Damage" 0.75.
        rend.material.SetFloat("_Damage", 1 - health);

        // Checking rBody stops further hits at zero health from adding a second Rigidbody.
        if (health <= 0 && rBody == null)
        {
            rBody = this.gameObject.AddComponent<Rigidbody>();
            this.transform.SetParent(null);
        }
    }

    public void Repair(float amount)
    {
        health += amount;

        if (health > 1)
        {
            health = 1;
        }
        rend.material.SetFloat("_Damage", 1 - health);
    }
}
