using UnityEngine;

/// <summary>
/// Plays an entity's named animation clips on its Animation.
/// </summary>
[System.Serializable]
public class EntityAnimationController
{
    public Animation animation;
    public string attackClip = "attack";
    public string runClip = "run";
    public string walkClip = "walk";
    public string flyClip = "fly";
    public string glideClip = "glide";
    public string idleClip = "idle";
    public string eatClip = "eat";

    public void PlayAnimAttack() { animation.Play(attackClip); }
    public void PlayAnimRun() { animation.Play(runClip); }
    public void PlayAnimWalk() { animation.Play(walkClip); }
    public void PlayAnimFly() { animation.Play(flyClip); }
    public void PlayAnimGlide() { animation.Play(glideClip); }
    public void PlayAnimIdle() { animation.Play(idleClip); }
    public void PlayAnimEat() { animation.Play(eatClip); }
    public void StopAllAnimation() { animation.Stop(); }
}
