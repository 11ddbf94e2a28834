/// <summary>
/// Event-handler contract for island analytics: show and click pairs for the FUE map icon, map
/// dialog, journal and quest icons, start and complete for FUE comics, plus scene change, island
/// load, event pop-up and icon buttons, collection redirect and internet pop-up calls.
/// </summary>
public interface IIslandAnalytics : IEventHandler
{
	//Fue
	void OnIslandFueMapsIconShow();
	void OnIslandFueMapsIconClick();

	void OnIslandFueMapsDialogShow();
	void OnIslandFueMapsDialogClick();

	void OnIslandFueComicsStart();
	void OnIslandFueComicsComplete();

	void OnIslandFueJournalIconShow();
	void OnIslandFueJournalIconClick();

	void OnIslandFueQuestIconShow();
	void OnIslandFueQuestIconClick();

	void OnChangeScene(string scene_name);
	void OnIslandLoad(bool initial_load = false);
	void IslandEventInfoPopUpClose();
	void IslandEventInfoPopUpConfirm();
	void IslandEventIconClose();
	void IslandEventIconConfirm();
	void OnIslandCollectionRedirect(string item_name);
	void OnIslandInternetPopUp(string window, string button_click);
}
