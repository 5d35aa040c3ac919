using UnityEngine;

/// <summary>
/// Game time, which Stop pauses until Resume; realtime never pauses; sceneTime counts from the
/// scene's start.
/// </summary>
public class TimeManager : MonoInstance<TimeManager>
{
    private bool isStopped;

    public float time { get; private set; }

    public float realtime { get { return Time.realtimeSinceStartup; } }

    public float sceneTime { get { return Time.timeSinceLevelLoad; } }

    public void Stop()
    {
        isStopped = true;
    }

    public void Resume()
    {
        isStopped = false;
    }

    void Update()
    {
        if (!isStopped)
        {
            time += Time.deltaTime;
        }
    }
}
