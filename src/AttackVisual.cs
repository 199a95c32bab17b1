/*
 * On each left mouse press, shows the attack animator's object, fires its Attack trigger and
 * places it toward the cursor. The offset depends on playerAttack's range, the effect is rotated
 * by the cursor angle, and it is mirrored on X for leftward attacks.
 */
using UnityEngine;

public class AttackVisual : MonoBehaviour
{
    public Animator attackAnimator;
    public PlayerAttack playerAttack;
    public int energyOnDeath = 1;
    
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartAttack();
        }
    }

    void StartAttack()
    {
        // Activating first lets a previously hidden effect play again before the trigger is set.
        attackAnimator.gameObject.SetActive(true);
        attackAnimator.SetTrigger("Attack");
        
        // Направление к мыши
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        // Z is zeroed so the camera's depth does not skew the direction.
        Vector2 direction = (mousePos - transform.position).normalized;
        
        // Позиция анимации в направлении атаки
        Vector3 animationOffset = new Vector3(direction.x, direction.y, 0) * (playerAttack.attackRange / 2);
        // The effect sits halfway along the attack range; e.g. attackRange 2 puts it 1 unit from
        // this transform toward the cursor.
        attackAnimator.transform.position = transform.position + animationOffset;
        
        // Поворот по направлению атаки
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        
        // Переворачиваем анимацию если атакуем влево
        if (mousePos.x < transform.position.x)
        {
            // Negative X scale mirrors the sprite, and the angle is reflected as 180 minus angle;
            // e.g. a cursor up-left at 135° gives 45°.
            attackAnimator.transform.localScale = new Vector3(-2, 2, 2);
            angle = 180f - angle;
        }
        else
        {
            attackAnimator.transform.localScale = new Vector3(2, 2, 2);
        }
        
        attackAnimator.transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
