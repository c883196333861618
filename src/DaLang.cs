/*
 * Makes this body jump when a mouse press or a StratDownA call sets a flag. Update consumes the
 * flag and sets the upward velocity to 16.
 */
using UnityEngine;
using UnityEngine.UI;

public class DaLang : MonoBehaviour
{
    private float jumpSpeed = 16;
    private Rigidbody2D rdA;
    private bool playerARun;
    private Button playerA;
    private void Start()
    {
        rdA = transform.GetComponent<Rigidbody2D>();
    }
    public void StratDownA()
    {
        playerARun = true;
        Debug.Log("OK");
    }
    // Update is called once per frame
    void Update()
    {
        if (playerARun)
        {
            // Only vertical velocity is replaced and there is no ground check, so it can jump
            // again in mid-air.
            rdA.velocity = new Vector2(rdA.velocity.x,jumpSpeed);
            playerARun = false;
        }
        if (Input.GetMouseButtonDown(0))
        {
            playerARun = true;
        }
    }


}
