using UnityEngine;
using UnityEngine.EventSystems;

public class Block : MonoBehaviour
{
    public BlockGenerator CG;

    // Update is called once per frame
    void Update()
    {
        // Moves left at the generator's current speed, in world units per second.
        transform.Translate(Vector2.left * CG.currentSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Touching another Block asks the generator for the next one, so spawning is chained by
        // these contacts.
        if (collision.gameObject.CompareTag("Block"))
        {
            CG.GenerateNextBlock();
        }
        if (collision.gameObject.CompareTag("Finish"))
        {
            Destroy(gameObject);
        }

    }
}
