/*
 * Destroys any Ball-tagged collider that enters this trigger, leaving this object alive, and then
 * notifies every subscriber through RemoveEvent.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public delegate void RemoveDelegate();
    public RemoveDelegate RemoveEvent;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Ball"))
        {
            Destroy(collision.gameObject);

            if (RemoveEvent != null)
            {
                RemoveEvent();
            }
        }
    }
}
