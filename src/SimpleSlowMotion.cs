/*
 * DoSlowMotion drops the time scale at once. Update then raises it by the LevelManager target
 * divided by 2.5 per real second, clamped to that target, so 0.1 returns to 1 in 2.25 seconds. The
 * physics step stays proportional to the time scale.
 */
using UnityEngine;

public class SimpleSlowMotion : MonoBehaviour
{
    public float slowMotionTimeScale = 0.1f;
    public float slowMotionTime = 1f;

    // Update is called once per frame
    void Update()
    {
        Time.timeScale += ((LevelManager.instance.timeScale) / 2.5f )* Time.unscaledDeltaTime;
        Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, LevelManager.instance.timeScale);
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    public void DoSlowMotion()
    {
        Time.timeScale = slowMotionTimeScale;
    }
}
