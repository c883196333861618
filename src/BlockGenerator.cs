/*
 * Spawns block prefabs at this object's position: one in Awake, then one more after a random
 * 0.1–1.2 second delay each time GenerateNextBlock is called. It also raises a shared speed that
 * every block reads each frame.
 */
using UnityEngine;

public class BlockGenerator : MonoBehaviour
{
    public GameObject blockPerfab;
    public float currentSpeed;
    public float minSpeed = 5;
    public float maxSpeed = 10;
    public float speedMultiplier;
    private void Awake()
    {
        currentSpeed = minSpeed;
        GenerateBlock();
    }

    public void GenerateNextBlock()
    {
        float delayTime = Random.Range(0.1f, 1.2f);

        Invoke("GenerateBlock",delayTime);
    }
    private void GenerateBlock()
    {
        GameObject block = Instantiate(blockPerfab, transform.position, transform.rotation);

        // Each block keeps this reference so it can read currentSpeed and call GenerateNextBlock.
        block.GetComponent<Block>().CG = this;
    }
    public void  Update()
    {
        // The step is added once per frame, so the speed can end up to one step past maxSpeed.
        if (currentSpeed < maxSpeed)
        {
            currentSpeed += speedMultiplier;
        }
    }
}
