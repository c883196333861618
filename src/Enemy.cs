/*
 * Destroys this object when a Player-tagged collider enters its trigger, then raises RemoveEvent
 * so a level can advance.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public delegate void RemoveDelegate();
    public RemoveDelegate RemoveEvent;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {

            Debug.Log("触发了事件2");
            Destroy(gameObject);

            if (RemoveEvent!=null)
            {
                RemoveEvent();
            }
        }
    }
}
