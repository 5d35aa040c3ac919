/// <summary>
/// Sounds the button click.
/// </summary>
public class ButtonSoundController : MonoInstance<ButtonSoundController>
{
    public void Play()
    {
        MonoInstance<AudioManager>.instance.PlayButtonSound();
    }
}
