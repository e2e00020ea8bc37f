/*
 * Walks the object sideways at speed units per second while start is true and reverses it whenever
 * it bumps into anything not tagged background or ground, firing animator triggers for walking and
 * for each turn.
 */
using UnityEngine;

public class hand_movement : MonoBehaviour 
{
    public float speed = 0.5f;
    private Animator animator;
    private bool moveRight;
    private Vector3 move = Vector2.zero;
    public bool start = true;
    // Use this for initialization
    void Start()
    {
        animator = this.transform.GetComponentInChildren<Animator>();
        if (animator == null)
        {
            Debug.LogError("Didn't find animator!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            // moveRight starts false, so the first steps go left.
            float dir = moveRight ? 1f : -1f;
            move = new Vector3(dir, 0, 0);
            transform.position += move * speed * Time.deltaTime;
            animator.SetTrigger("move_left");
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log(collision.collider.tag);
        // Contacts with floor and scenery are ignored, so only obstacles flip the direction.
        if (collision.collider.tag != "background" && collision.collider.tag != "ground")
        {
            moveRight = !moveRight;
            Debug.Log("trigger");
            animator.SetTrigger("change_move");
        }
    }
}
