/*
 * Chases the Player-tagged object at moveSpeed until it is within attackRange. There it deals
 * attackDamage to the player's Health, at most once per attackCooldown seconds. The player and its
 * Health are found by tag, and the lookup repeats each frame while the reference is missing.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public float moveSpeed = 2f;
    public float attackRange = 1.5f;
    public float attackCooldown = 1f;
    public int attackDamage = 1;
    
    private Transform player;
    private float attackTimer;
    private Health playerHealth;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        if (player != null)
        {
            playerHealth = player.GetComponent<Health>();
        }
    }

    void Update()
    {
        if (player == null)
        {
            // The null-conditional lookup retries every frame until a Player exists, and the frame
            // that finds one does nothing else.
            player = GameObject.FindGameObjectWithTag("Player")?.transform;
            if (player != null) playerHealth = player.GetComponent<Health>();
            return;
        }

        // The timer counts down only while positive and can end slightly below zero; any value at
        // or below zero allows the next hit.
        if (attackTimer > 0)
        {
            attackTimer -= Time.deltaTime;
        }

        float distance = Vector3.Distance(transform.position, player.position);

        if (distance <= attackRange)
        {
            if (attackTimer <= 0)
            {
                AttackPlayer();
                // Resetting only after a hit means the first hit lands as soon as the enemy is in
                // range, then one per cooldown; e.g. cooldown 1 gives about one hit per second.
                attackTimer = attackCooldown;
            }
        }
        else
        {
            // The enemy stands still while in range.
            MoveTowardsPlayer();
        }
    }

    void MoveTowardsPlayer()
    {
        // The cast to Vector2 drops Z before normalising, so movement stays in the plane.
        Vector2 direction = (player.position - transform.position).normalized;
        
        // Простое движение
        transform.position += (Vector3)direction * moveSpeed * Time.deltaTime;

        // Поворот спрайта
        if (direction.x < 0)
        {
            // The scale flip makes the sprite face the player; when direction.x is exactly 0 the
            // previous facing is kept.
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else if (direction.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void AttackPlayer()
    {
        if (playerHealth != null)
        {
            playerHealth.TakeDamage(attackDamage);
            Debug.Log("Враг атаковал игрока! Урон: " + attackDamage);
        }
    }

    void OnDrawGizmosSelected()
    {
        // Радиус атаки
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);
    }
}
