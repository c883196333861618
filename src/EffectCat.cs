using UnityEngine;

public class EffectCat : MonoBehaviour
{
    public Transform target;
    public TrailRenderer trailRenderer;

    // Start is called before the first frame update
    void Start()
    {
        trailRenderer = GetComponent<TrailRenderer>();

    }

    // Update is called once per frame
    void Update()
    {
        // While a target is assigned, its position is added to the trail each frame.
        if (target!=null)
        {
            trailRenderer.AddPosition(target.position);
        }


    }
}
