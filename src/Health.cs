/*
 * Tracks hit points starting at maxHealth. When damage brings them to zero or below, it pays out
 * any EnemyEnergyReward, invokes DieAction and destroys the object.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
    public int maxHealth = 3;
    public int currentHealth;
    
    /// <summary>
    /// A single handler slot; each assignment replaces the previous one.
    /// </summary>
    public System.Action DieAction;

    void Start()
    {
        currentHealth = maxHealth;
    }

    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        
        if (currentHealth <= 0)
        {
            Die();
        }
    }

    void Die()
    {
        var energyReward = GetComponent<EnemyEnergyReward>();
        if (energyReward != null)
            energyReward.GiveEnergy();
        if (DieAction != null)
        {
            DieAction();
        }
        Destroy(gameObject);
    }
}
