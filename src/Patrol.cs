using UnityEngine;

/// <summary>
/// Walks its object left and right on x between leftX and rightX, mirroring it to face the way it walks.
/// </summary>
public class Patrol : MonoBehaviour
{
    public float leftX;
    public float rightX;
    public float speed = 1;
    private bool isRight = true;

    // Update is called once per frame
    void Update()
    {
        // Turns once it passes either bound, as Level2's enemy does.
        if (transform.position.x > rightX)
        {
            isRight = false;
        }
        else if (transform.position.x < leftX)
        {
            isRight = true;
        }
        transform.Translate((isRight ? Vector3.right : Vector3.left) * speed * Time.deltaTime);
        transform.localScale = new Vector3(isRight ? 1 : -1, 1, 1);
    }

    /// <summary>
    /// Turns round.
    /// </summary>
    public void Jump()
    {
        isRight = !isRight;
    }
}
