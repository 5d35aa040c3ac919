/// <summary>
/// The game scene's controller: it loads the saved progress as the scene starts and holds the
/// scene's message screen.
/// </summary>
public class GameSceneController : MonoInstance<GameSceneController>
{
    public UIMessage uiMessage;

    protected override void Awake()
    {
        base.Awake();
        GlobalDataFile.Init();
    }
}
