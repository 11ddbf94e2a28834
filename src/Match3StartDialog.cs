using Match3Engine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start window of a match-3 level (params: the mode and its level). Play spends a heart (none
/// while lives are unlimited) and enters the level; with no heart to spend, nothing starts.
/// </summary>
public class Match3StartDialog : BaseDialog
{
    public Button playButton;

    private Match3Type _type;
    private int _level;

    protected override void OnOpen(params object[] param)
    {
        base.OnOpen(param);
        _type = (Match3Type)param[0];
        _level = (int)param[1];
        playButton.onClick.RemoveAllListeners();
        playButton.onClick.AddListener(Play);
    }

    /// <summary>
    /// The level controller (kept across scene loads) comes from its prefab the first time; a new
    /// session starts with every counter of the last one cleared.
    /// </summary>
    private void Play()
    {
        GameController game = GameController.Instance;
        if (!game.TrySubstractHeart() && !game.IsHeartsAllowToPlay())
        {
            return;
        }
        Close();
        if (!LevelLoadController.HasInstance)
        {
            Instantiate(Resources.Load<LevelLoadController>("LevelLoadController"));
        }
        LevelLoadController.Instance.SetLoadLevelParams(_level, _type);
        game.StartMatch3();
        SessionAssistant.Instance.FullReset();
        LevelLoadController.Instance.LoadLevel(LevelLoadController.Instance.LoadedLevelNum);
        FieldCamera.Instance.ShowField();
    }
}
