/*
 * Hides its own game object whenever EndAttack is called.
 */
using UnityEngine;

public class AttackAnimationEvents : MonoBehaviour
{
    public void EndAttack()
    {
        gameObject.SetActive(false);
    }
}
