/*
 * Scales gameObj up and down between shrinkBound and growthBound at approachSpeed per real second,
 * unaffected by time scale, and restores unit scale when disabled.
 */
using UnityEngine;

public class PulsateGameObj : MonoBehaviour
{
    public GameObject gameObj;

    public bool grow;

    public float approachSpeed = 0.5f;
    public float growthBound = 1.25f;
    public float shrinkBound = 1.0f;

    private float currentRatio = 1.0f;


    // Update is called once per frame
    void Update()
    {
        Pulsate();
    }

    private void Pulsate()
    {
        if(currentRatio >= growthBound)
        {
            grow = true;
        }else if(currentRatio <= shrinkBound)
        {
            grow = false;
        }

        // When grow is false, the ratio climbs toward growthBound. With the defaults of 1.0 to
        // 1.25 at 0.5 per second, each half cycle takes 0.5 seconds.
        if (currentRatio <= growthBound && !grow)
        {
            currentRatio = Mathf.MoveTowards(currentRatio, growthBound, Time.unscaledDeltaTime * approachSpeed);
            gameObj.transform.localScale = Vector3.one * currentRatio;
        }

        if (currentRatio >= shrinkBound && grow)
        {
            currentRatio = Mathf.MoveTowards(currentRatio, shrinkBound, Time.unscaledDeltaTime * approachSpeed);
            gameObj.transform.localScale = Vector3.one * currentRatio;
        }


    }

    private void OnDisable()
    {
        gameObj.transform.localScale = Vector3.one;
    }
}
