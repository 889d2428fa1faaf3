/*
 * Build creates every object under one root, adds the components FlipperGameManager and its
 * screens use, fills their fields, and only then activates the root. Child and Add are the helpers
 * every object goes through. SetPrivate reaches fields that have no public access, and ScriptOf
 * turns a plain Action into a Script with a single Start entry point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using VelveZo.NightScript;

/// <summary>
/// The host's part: the scene objects FlipperGameManager and its screens use, with their inspector
/// hookups, as the engine would load them from the scene. Everything is built under an inactive
/// root and woken together, so each Awake finds its hookups set.
/// </summary>
public class FlipperScene
{
	public GameObject root;
	public FlipperGameManager manager;
	public AlertScreen banner;
	public AlertListView alertList;
	public MainMenuManager mainMenu;
	public ChatViewManager chatView;
	public ContactInfoView contactInfo;
	public FlipperSaveSaver saveSaver;
	public ScrollingCredits credits;
	public AudioManager audio;
	public ColorCard colorCard;
	public Button scrollToTopButton;

	public static FlipperScene Build()
	{
		var scene = new FlipperScene();
		scene.root = new GameObject("Scene");
		scene.root.SetActive(false);
		GameObject canvas = scene.root;
		FlipperGameManager manager = scene.manager = Add<FlipperGameManager>("GameManager", canvas);

		manager.statusBar = Child("StatusBar", canvas);
		manager.loadingScreen = Child("LoadingScreen", canvas).GetComponent<RectTransform>();
		manager.mainMenuScreen = Child("MainMenuScreen", canvas).GetComponent<RectTransform>();
		// Starting on the main menu means the first forward transition slides the main menu out,
		// while TransitionToMainMenuScreen slides it over itself with no old screen.
		manager.currentScreen = manager.mainMenuScreen;
		manager.mainMenuManager = scene.mainMenu = Add<MainMenuManager>("MainMenu", manager.mainMenuScreen.gameObject);
		// MainMenuManager.Start switches both badges, so they must exist before the root is
		// activated.
		scene.mainMenu.alertBadge = Child("AlertBadge", scene.mainMenu.gameObject);
		scene.mainMenu.attachmentBadge = Child("AttachmentBadge", scene.mainMenu.gameObject);

		manager.alertBanner = scene.banner = Add<AlertScreen>("AlertBanner", canvas);
		scene.banner.headerText = Add<Text>("Header", scene.banner.gameObject);
		scene.banner.messageText = Add<Text>("Message", scene.banner.gameObject);
		scene.banner.timeStamp = Add<Text>("Time", scene.banner.gameObject);
		scene.banner.darleneStart = Add<Script>("DarleneStart", canvas);

		GameObject alertsScreen = Child("AlertsScreen", canvas);
		manager.alertsScreen = alertsScreen.GetComponent<RectTransform>();
		ScrollRect scroll = Add<ScrollRect>("AlertScroll", alertsScreen);
		// The list sits on a Content child of the scroll rect and gets that scroll rect as its
		// scrollRect.
		manager.alertListView = scene.alertList = Add<AlertListView>("Content", scroll.gameObject);
		scene.alertList.scrollRect = scroll;
		scene.alertList.alertViewPrefab = AlertViewPrefab();
		scene.scrollToTopButton = Add<Button>("ScrollToTop", alertsScreen);
		SetPrivate(scene.alertList, "scrollToTopButton", scene.scrollToTopButton);

		manager.chatViewManager = scene.chatView = Add<ChatViewManager>("ChatScreen", canvas);
		scene.chatView.headerText = Add<Text>("Header", scene.chatView.gameObject);
		manager.attachmentView = Add<AttachmentView>("AttachmentScreen", canvas);

		manager.contactInfoView = scene.contactInfo = Add<ContactInfoView>("ContactInfo", canvas);
		scene.contactInfo.image = Add<Image>("Image", scene.contactInfo.gameObject);
		scene.contactInfo.nameText = Add<Text>("Name", scene.contactInfo.gameObject);
		scene.contactInfo.number = Add<Text>("Number", scene.contactInfo.gameObject);
		scene.contactInfo.address = Add<Text>("Address", scene.contactInfo.gameObject);
		scene.contactInfo.company = Add<Text>("Company", scene.contactInfo.gameObject);
		scene.contactInfo.job = Add<Text>("Job", scene.contactInfo.gameObject);
		scene.contactInfo.Header = Child("Header", scene.contactInfo.gameObject);
		scene.contactInfo.HeaderAlt = Child("HeaderAlt", scene.contactInfo.gameObject);

		manager.creditsScreen = Child("CreditsScreen", canvas).GetComponent<RectTransform>();
		manager.scrollingCredits = scene.credits = manager.creditsScreen.gameObject.AddComponent<ScrollingCredits>();
		scene.credits.scroll = Child("Scroll", manager.creditsScreen.gameObject).GetComponent<RectTransform>();
		scene.credits.scroll.sizeDelta = new Vector2(1080f, 4000f);
		scene.credits.skipButton = Add<Button>("Skip", manager.creditsScreen.gameObject);
		scene.credits.skipButton.onClick.AddListener(scene.credits.Skip);
		// Each music script runs its one command when its Start entry point is run.
		scene.credits.startMusic = ScriptOf("StartMusic", canvas, StaticScriptCommands.PlayRandomMusic);
		scene.credits.stopMusic = ScriptOf("StopMusic", canvas, StaticScriptCommands.StopRandomMusic);

		manager.saveSaver = scene.saveSaver = Add<FlipperSaveSaver>("SaveSaver", canvas);

		scene.audio = Add<AudioManager>("Audio", canvas);
		scene.audio.alertSource = Add<AudioSource>("AlertSound", scene.audio.gameObject);
		scene.audio.alertSource.clip = new AudioClip { name = "Alert", length = 0.5f };
		scene.audio.musicSource = Add<AudioSource>("Music", scene.audio.gameObject);
		// AudioManager.PlayMusic picks an index with Random.Range(0, Count), so this list needs at
		// least one clip; with two it yields index 0 or 1.
		scene.audio.musicTracks = new List<AudioClip> { new AudioClip { name = "Track A", length = 120f }, new AudioClip { name = "Track B", length = 90f } };
		scene.audio.typingSource = Add<AudioSource>("Typing", scene.audio.gameObject);
		scene.audio.typeClip = new AudioClip { name = "Key", length = 0.05f };
		scene.audio.deleteClip = new AudioClip { name = "Delete", length = 0.05f };

		scene.colorCard = Add<ColorCard>("ColorCard", canvas);
		scene.colorCard.image = scene.colorCard.gameObject.AddComponent<Image>();
		// Alpha 0 starts with the picture showing; a fade moves alpha by Time.deltaTime / time
		// each frame, e.g. 0.1 per frame for a 0.02 second step over 0.2 seconds.
		scene.colorCard.image.color = new Color(0f, 0f, 0f, 0f);

		// FlipperGameManager.Awake passes alertListView and contactInfoView to Setup, so this
		// activation has to stay after every hookup above.
		scene.root.SetActive(true);
		return scene;
	}

	/// <summary>
	/// An alert row: its three texts under one AlertView, registered as an asset.
	/// </summary>
	private static AlertView AlertViewPrefab()
	{
		// The prefab is not parented under the root, so it stays outside the scene hierarchy.
		var prefab = new GameObject("AlertView");
		AlertView view = prefab.AddComponent<AlertView>();
		// AlertView keeps its texts private, so each is set by its exact field name.
		SetPrivate(view, "headerText", Add<Text>("Header", prefab));
		SetPrivate(view, "messageText", Add<Text>("Message", prefab));
		SetPrivate(view, "timestampText", Add<Text>("Time", prefab));
		Resources.Add("Flipper/AlertView", prefab);
		return view;
	}

	public static GameObject Child(string name, GameObject parent)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>
	/// Each call makes a fresh child, so two components of one type added to the same parent land
	/// on separate siblings.
	/// </summary>
	public static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Child(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Sets an inspector field the script keeps private behind [SerializeField].
	/// </summary>
	public static void SetPrivate(object target, string field, object value)
	{
		// GetField returns null for a misspelled name, or for a private field declared on a base
		// class, and SetValue on that null throws NullReferenceException.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>
	/// A script whose graph is one command node.
	/// </summary>
	public static Script ScriptOf(string name, GameObject parent, Action command)
	{
		Script script = Add<Script>(name, parent);
		// Assigning by key replaces any Start entry already present; the data argument is ignored.
		script.entryPoints["Start"] = data => Node(command);
		return script;
	}

	/// <summary>
	/// As an iterator, Node runs nothing when called; command runs on the first MoveNext and the
	/// sequence ends right after.
	/// </summary>
	private static IEnumerator Node(Action command)
	{
		command();
		yield break;
	}
}
