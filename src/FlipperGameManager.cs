using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VelveZo.NightScript;

/// <summary>
/// The start of the game: loads the settings and the saved state, owns the alert and chat
/// controllers, saves on pause and quit, and moves between screens.
/// </summary>
public class FlipperGameManager : MonoBehaviour {
	private const float TRANSITION_TIME = 0.2f;

	public static FlipperGameManager main;
	public static SettingsData settings;

	public FlipperGameState gameState;
	public AlertController alerts;
	public ContactKnowledgeManager contactKnowledge;
	public List<CharacterChatController> allControllers;
	public CharacterChatController currentCharacterController;

	[Header("Inspector Hookups")]
	public AlertScreen alertBanner;
	public AlertListView alertListView;
	public MainMenuManager mainMenuManager;
	public ChatViewManager chatViewManager;
	public AttachmentView attachmentView;
	public ContactInfoView contactInfoView;
	public FlipperSaveSaver saveSaver;
	public ScrollingCredits scrollingCredits;
	public RectTransform loadingScreen;
	public RectTransform mainMenuScreen;
	public RectTransform alertsScreen;
	public RectTransform creditsScreen;
	public GameObject statusBar;

	[Header("Options")]
	public RectTransform currentScreen;
	public bool skipWaitTimes;
	/// <summary>
	/// Characters typed per second: a 40-character message with 20 adds 2 seconds.
	/// </summary>
	public float defaultTypingModifier = 20f;

	private static string savePath{
		get{ return Path.Combine(Application.persistentDataPath, "gamestate.json"); }
	}

	void Awake(){
		main = this;
		SettingsData.Load(Path.Combine(Application.persistentDataPath, "settings.json"), (bool loaded) => {});
		gameState = LoadState();
		GlobalVariableManager.main.LoadJson(gameState.globalVariables);
		Setup();
	}

	void Start(){
		gameState.ClearNotifications();
		gameState.StartupSavedScriptState();
		if(saveSaver != null){
			saveSaver.SaveSave();
		}
	}

	void Update(){
		alerts.Update();
		foreach(CharacterChatController controller in allControllers){
			controller.Update();
		}
	}

	void OnApplicationPause(bool paused){
		if(paused){
			Save();
			gameState.SetNotifications();
		}else{
			gameState.ClearNotifications();
		}
	}

	void OnApplicationQuit(){
		Save();
		gameState.SetNotifications();
	}

	/// <summary>
	/// A missing or unreadable save starts an empty game.
	/// </summary>
	private static FlipperGameState LoadState(){
		if(!File.Exists(savePath)){
			return FlipperGameState.Empty();
		}
		try{
			return JsonUtility.FromJson<FlipperGameState>(File.ReadAllText(savePath));
		}catch(ArgumentException){
			return FlipperGameState.Empty();
		}
	}

	private void Save(){
		gameState.globalVariables = GlobalVariableManager.main.ToJson();
		File.WriteAllText(savePath, JsonUtility.ToJson(gameState));
	}

	/// <summary>
	/// Builds the controllers over gameState: one chat thread per contact and per saved chat log.
	/// </summary>
	private void Setup(){
		alerts = new AlertController(gameState.alertLog, gameState.alertQueue, alertListView);
		contactKnowledge = new ContactKnowledgeManager(contactInfoView, ContactDatabase.main, gameState);
		allControllers = new List<CharacterChatController>();
		List<string> threads = ContactDatabase.main.GetEntryNames().Union(gameState.chatLogs.Select(l => l.characterName)).ToList();
		foreach(string thread in threads){
			allControllers.Add(new CharacterChatController(gameState.GetOrCreateChatLog(thread), gameState.GetOrCreateChatQueue(thread)));
		}
	}

	public void QueueMessage(string thread, string character, string text, float delay, float typing){
		GetControllerForCharacter(thread).queue.QueueMessage(character, text, delay, typing);
	}

	public void QueueMessage(string thread, string character, string text, DateTime time, float typing){
		GetControllerForCharacter(thread).queue.QueueMessage(character, text, time, typing);
	}

	/// <summary>
	/// Puts the message at the head of the character's own thread.
	/// </summary>
	public void PushMessage(string character, string text, float delay){
		GetControllerForCharacter(character).queue.PushMessage(character, text, delay);
	}

	public void ClearQueue(string thread){
		GetControllerForCharacter(thread).queue.Clear();
	}

	public CharacterChatController GetControllerForCharacter(string thread){
		return allControllers.Find(c => c.threadName == thread);
	}

	public string ReplaceUsername(string text){
		return text.Replace("[username]", gameState.userName);
	}

	public void UnlockPhotoID(string id){
		AddOnce(gameState.photoKnowledgeID, id);
	}

	public void UnlockVideoID(string id){
		AddOnce(gameState.videoKnowledgeID, id);
	}

	public void UnlockAudioID(string id){
		AddOnce(gameState.audioKnowledgeID, id);
	}

	private static void AddOnce(List<string> ids, string id){
		if(!ids.Contains(id)){
			ids.Add(id);
		}
	}

	/// <summary>
	/// Slides screen in from the right (forward) or the left while the current screen slides out the
	/// other way. The old screen stays active; it hides itself if it needs to. A screen that slides
	/// in over itself has no old screen.
	/// </summary>
	public void TransitionScreens(RectTransform screen, bool forward, float time){
		screen.gameObject.SetActive(true);
		StartCoroutine(Slide(screen, screen == currentScreen ? null : currentScreen, new Vector2(forward ? Screen.width : -Screen.width, 0f), time));
		currentScreen = screen;
	}

	private IEnumerator Slide(RectTransform screen, RectTransform old, Vector2 offset, float time){
		for(float t = 0f; t < time; t += Time.deltaTime){
			screen.anchoredPosition = Vector2.Lerp(offset, Vector2.zero, t / time);
			if(old != null){
				old.anchoredPosition = Vector2.Lerp(Vector2.zero, -offset, t / time);
			}
			yield return null;
		}
		screen.anchoredPosition = Vector2.zero;
		if(old != null){
			old.anchoredPosition = -offset;
		}
	}

	public void TransitionToLoadingScreen(){
		TransitionScreens(loadingScreen, true, TRANSITION_TIME);
	}

	public void TransitionToMainMenuScreen(){
		TransitionScreens(mainMenuScreen, false, TRANSITION_TIME);
	}

	/// <summary>
	/// Opening the alert list marks every alert read, so the main menu's badge goes off.
	/// </summary>
	public void TransitionToAlertsScreen(){
		alerts.OnEnter();
		mainMenuManager.CheckForUnreadAlerts();
		TransitionScreens(alertsScreen, true, TRANSITION_TIME);
	}

	/// <summary>
	/// Opening the unlocked media reads them, so the main menu's badge goes off.
	/// </summary>
	public void TransitionToAttachmentsScreen(){
		attachmentView.hasUnreadAttachments = false;
		mainMenuManager.CheckForUnreadAttachments();
		TransitionScreens(attachmentView.GetComponent<RectTransform>(), true, TRANSITION_TIME);
	}

	/// <summary>
	/// Shows the credits, bringing the picture back from black, and ends when they have scrolled to
	/// the end or were skipped.
	/// </summary>
	public IEnumerator TransitionToCreditsScreenAndWait(bool skippable){
		TransitionScreens(creditsScreen, true, TRANSITION_TIME);
		ColorCard.FadeToPicture(TRANSITION_TIME);
		scrollingCredits.SetSkippable(skippable);
		yield return scrollingCredits.BeginAndWait();
	}

	/// <summary>
	/// Throws the save away and starts over from an empty game on the main menu.
	/// </summary>
	public void ClearGameAndReset(){
		gameState = FlipperGameState.Empty();
		File.Delete(savePath);
		GlobalVariableManager.main.LoadJson(gameState.globalVariables);
		currentCharacterController = null;
		Setup();
		alertListView.Populate(gameState.alertLog);
		mainMenuManager.CheckForUnreadAlerts();
		mainMenuManager.CheckForUnreadAttachments();
		SetStatusBarEnabled(true);
		TransitionToMainMenuScreen();
	}

	public static void SetStatusBarEnabled(bool on){
		main.statusBar.SetActive(on);
	}

	/// <summary>
	/// A screen diagonal of 7 inches or more; false when the screen reports no dpi.
	/// </summary>
	public static bool IsTablet(){
		float width = Screen.width / Screen.dpi;
		float height = Screen.height / Screen.dpi;
		return Screen.dpi > 0 && width * width + height * height >= 7f * 7f;
	}
}
