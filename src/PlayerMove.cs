/*
 * Reads raw axis input every frame and applies it as Rigidbody2D velocity in the physics step.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public float moveSpeed = 5f;
    Rigidbody2D rb;
    Vector2 moveInput;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        moveInput.x = Input.GetAxisRaw("Horizontal");
        moveInput.y = Input.GetAxisRaw("Vertical");
    }

    void FixedUpdate()
    {
        // Normalising keeps diagonal speed at moveSpeed instead of about 1.41 times it.
        rb.velocity = moveInput.normalized * moveSpeed;
    }
}
