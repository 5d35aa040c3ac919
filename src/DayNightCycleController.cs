/// <summary>
/// The day clock on game time: each day of dayLength seconds is light in its first half and night
/// in its second.
/// </summary>
public class DayNightCycleController : MonoInstance<DayNightCycleController>
{
    public float dayLength = 240f;

    public bool IsAtNight()
    {
        return MonoInstance<TimeManager>.instance.time % dayLength >= dayLength / 2;
    }
}
