/*
 * Makes a physics body jump on mouse press, but only while grounded. Touching a ground-tagged
 * object re-arms the jump. Hitting a block-tagged object freezes the game by setting the time
 * scale to zero.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private float jumpForce = 30;
    private Rigidbody2D rb;
    private bool isGround;
    private bool isAlive;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Time scale is global and outlives scene loads, so resetting it here keeps a reloaded
        // scene from staying frozen.
        Time.timeScale = 1f;//时间流逝速度
    }

    // Update is called once per frame
    void Update()
    {
        // isGround starts false, so no jump is possible until the first ground contact.
        if (Input.GetMouseButtonDown(0) && isGround)
        {
            rb.AddForce(Vector2.up*jumpForce);
            isGround = false;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("ground") && isGround == false)
        {
            isGround = true;
        }
        if (collision.gameObject.CompareTag("block"))
        {
            Time.timeScale = 0f;
            isAlive = false;
        }
    }
}
