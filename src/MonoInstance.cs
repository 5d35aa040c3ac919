using UnityEngine;

/// <summary>
/// A MonoBehaviour the scene holds one of: its Awake makes it the static instance, so
/// World.instance and MonoInstance&lt;World&gt;.instance are the same value.
/// </summary>
public class MonoInstance<T> : MonoBehaviour where T : MonoInstance<T>
{
    public static T instance;

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
