/*
 * Once DoSlowMotion arms it, eases the time scale down to slowMotionTimeScale after
 * slowMotionDelay real seconds and holds it there. It then eases back to the LevelManager target
 * and disarms.
 */
using UnityEngine;

public class SlowMotion : MonoBehaviour
{
    bool slowDown, slowUp, doSlowMo;
    float timer;
    public float slowMotionTimeScale = 0.1f;
    public float slowMotionDelay = 1f;
    public float slowMotionTime = 1f;
    public float speed = 0.01f;


    private void OnEnable()
    {
        slowDown = slowUp = doSlowMo = false;
        timer = 0f;
        // Each step is a fixed amount per frame, so with a target of 1 the fall from 1 to 0.1
        // takes 90 frames.
        speed = 0.01f * LevelManager.instance.timeScale;
    }

    // Update is called once per frame
    void Update()
    {
        if(!doSlowMo)
        {
            return;
        }

        timer += Time.unscaledDeltaTime;

        // Slowing starts only from full speed or faster.
        if (timer >= slowMotionDelay && Time.timeScale >= 1f)
        {
            slowDown = true;
        }


        // The return starts slowMotionTime plus one real second after the delay, which is 3
        // seconds with the defaults.
        if(timer >= (slowMotionDelay + slowMotionTime + 1))
        {
            slowDown = false;
            slowUp = true;
        }



        if (slowDown && Time.timeScale >= slowMotionTimeScale)
        {
            Time.timeScale -= speed;
            if(Time.timeScale <= slowMotionTimeScale)
            {
                Time.timeScale = slowMotionTimeScale;
            }
        }



        if (slowUp && Time.timeScale <= LevelManager.instance.timeScale)
        {
            Time.timeScale += speed;
            if (Time.timeScale >= LevelManager.instance.timeScale)
            {
                Time.timeScale = LevelManager.instance.timeScale;
                slowUp = doSlowMo = false;
                timer = 0f;
            }
        }



    }

    public void DoSlowMotion()
    {
        doSlowMo = true;
    }
}
