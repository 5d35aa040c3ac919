/// <summary>
/// Plays the assigned firework particle system whenever OnPick is called.
/// </summary>
public class PickaxeCallback : UnityEngine.MonoBehaviour {
    public UnityEngine.ParticleSystem firework;

    public void OnPick() {
        firework.Play();
    }
}
