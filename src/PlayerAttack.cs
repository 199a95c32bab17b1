/*
 * On left click, damages Enemy-tagged colliders within attackRange that lie inside a cone of
 * attackAngle degrees around the cursor direction. Damage goes through Health.TakeDamage, and
 * IdolGrowth raises the damage value over time.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    public float attackRange = 2f;
    /// <summary>
    /// This is the full width, and the test uses half on each side, so 45 allows 22.5° either way.
    /// </summary>
    public float attackAngle = 45f; // Угол конуса атаки
    public int damage = 1;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Attack();
            Debug.Log("аттаковал");
        }
    }

    void Attack()
    {
        // Направление к мыши
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        Vector2 attackDirection = (mousePos - transform.position).normalized;

        // Попадание по врагам
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, attackRange);

        // The circle query returns every 2D collider in range, and the tag and angle filters
        // follow; each matching collider triggers its own TakeDamage call.
        foreach (Collider2D hit in hits)
        {
            if (hit.CompareTag("Enemy"))
            {
                // Проверка направления к врагу
                Vector2 directionToEnemy = (hit.transform.position - transform.position).normalized;
                
                // Проверяем угол относительно направления атаки
                if (Vector2.Angle(attackDirection, directionToEnemy) <= attackAngle / 2)
                {
                    // Example: aiming along +X with angle 45 hits an enemy at 20° off but not one
                    // at 30°.
                    Health enemy = hit.GetComponent<Health>();
                    if (enemy != null)
                    {
                        enemy.TakeDamage(damage);
                    }
                }
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        // Радиус атаки
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, attackRange);

        // Конус атаки
        if (Application.isPlaying)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos.z = 0;
            Vector2 direction = (mousePos - transform.position).normalized;

            // Rotating the aim by plus and minus half the angle draws the cone edges used by the
            // hit test.
            Vector2 leftBound = Quaternion.Euler(0, 0, attackAngle / 2) * direction;
            Vector2 rightBound = Quaternion.Euler(0, 0, -attackAngle / 2) * direction;

            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(transform.position, (Vector2)transform.position + leftBound * attackRange);
            Gizmos.DrawLine(transform.position, (Vector2)transform.position + rightBound * attackRange);
        }
    }
}
