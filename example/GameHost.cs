// The host: plays Unity's part. It launches the app, runs frames, delivers the player's taps and
// swipes and the truck's contacts, and prints the screen as text. It holds no game rule.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
	static List<(FieldInfo field, object value)> statics;

	/// <summary>
	/// Starts the app as a new process would: the engine and the game's static fields start afresh,
	/// PlayerPrefs are kept. The first scene's persistent objects are built, then LoadingPage.
	/// </summary>
	public static void Launch()
	{
		if (statics == null)
		{
			statics = typeof(StaticVariables).Assembly.GetTypes()
				.Where(t => !t.ContainsGenericParameters)
				.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.Select(f => (f, f.GetValue(null))).ToList();
		}
		else
		{
			foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value);
		}
		UnityPlayer.Reset();
		UnityPlayer.RegisterScene("Launch", Scenes.Launch);
		UnityPlayer.RegisterScene("LoadingPage", Scenes.LoadingPage);
		UnityPlayer.RegisterScene("MenuScene", Scenes.MenuScene);
		UnityPlayer.RegisterScene("UpHillTheme", Scenes.UpHillTheme);
		UnityPlayer.BuildScene("Launch");
		SceneManager.LoadScene("LoadingPage");
		UnityPlayer.Frame();
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) UnityPlayer.Frame();
	}

	/// <summary>
	/// Taps the active button of that name, as the event system would: a disabled or
	/// non-interactable button takes no tap; its pointer handlers run, then the click handler the
	/// scene wires to it.
	/// </summary>
	public static void Tap(string name)
	{
		GameObject button = Objects().FirstOrDefault(go => go.activeInHierarchy && go.name == name && go.GetComponent<Button>());
		if (!button)
		{
			Console.WriteLine("No button " + name + " on the screen");
			return;
		}
		Button b = button.GetComponent<Button>();
		Image image = button.GetComponent<Image>();
		if (!b.enabled || !b.interactable || (image && !image.raycastTarget))
		{
			Console.WriteLine(name + " does not respond");
			return;
		}
		foreach (IPointerDownHandler handler in button.GetComponents<IPointerDownHandler>())
			if (((Behaviour)handler).enabled) handler.OnPointerDown(new PointerEventData());
		foreach (IPointerUpHandler handler in button.GetComponents<IPointerUpHandler>())
			if (((Behaviour)handler).enabled) handler.OnPointerUp(new PointerEventData());

		if (name == "Claim")
			UnityEngine.Object.FindObjectOfType<DailyBonusUIHandler>().OnClaimClick();
		else if (UnityPlayer.sceneName == "MenuScene")
			MenuPageHandler.Instance.onButtonClick(name);
		else
			InGameUIHandler.Instance.OnButtonClick(name);
	}

	/// <summary>Drags across the level strip; left moves the finger to the left.</summary>
	public static void Swipe(bool left)
	{
		SwipeControl strip = UnityEngine.Object.FindObjectOfType<SwipeControl>();
		if (!strip)
		{
			Console.WriteLine("Nothing to swipe");
			return;
		}
		strip.OnBeginDrag(new PointerEventData { position = new Vector2(0, 0) });
		strip.OnEndDrag(new PointerEventData { position = new Vector2(left ? -200 : 200, 0) });
	}

	/// <summary>The truck meets the active object of that name: a trigger, else a collision.</summary>
	public static void Drive(string name)
	{
		TruckController truck = UnityEngine.Object.FindObjectOfType<TruckController>();
		GameObject target = GameObject.Find(name);
		Collider collider = target ? target.GetComponent<Collider>() : null;
		if (!truck || !collider)
		{
			Console.WriteLine("The truck cannot reach " + name);
			return;
		}
		if (collider.isTrigger)
			truck.gameObject.SendMessage("OnTriggerEnter", collider);
		else
			truck.gameObject.SendMessage("OnCollisionEnter", new Collision(collider));
	}

	public static IEnumerable<GameObject> Objects()
	{
		return UnityPlayer.roots.ToList().SelectMany(Tree);
	}

	public static IEnumerable<GameObject> Tree(GameObject root)
	{
		yield return root;
		for (int i = 0; i < root.transform.childCount; i++)
			foreach (GameObject go in Tree(root.transform.GetChild(i).gameObject))
				yield return go;
	}

	/// <summary>The scene, state, coins, music, active pages, buttons, marks and every visible text.</summary>
	public static string Screen()
	{
		List<GameObject> shown = Objects().Where(go => go.activeInHierarchy).ToList();
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("== " + UnityPlayer.sceneName + " | state " + StaticVariables.mGameState + " | coins " + StaticVariables.iTotalCoins
			+ " | music " + string.Join(",", shown.SelectMany(go => go.GetComponents<AudioSource>()).Where(a => a.isPlaying && a.clip).Select(a => a.clip.name))
			+ " | volume " + AudioListener.volume);
		sb.AppendLine("pages: " + string.Join(" ", shown.Where(Scenes.pages.Contains).Select(p => p.name)));
		sb.AppendLine("buttons: " + string.Join(" ", shown.Where(go => go.GetComponent<Button>()).Select(go => go.name)));
		sb.AppendLine("marks: " + string.Join(" ", shown.Select(Mark).Where(mark => mark != null)));
		foreach (GameObject go in shown)
			foreach (Text text in go.GetComponents<Text>())
				if (text.enabled && text.text != "") sb.AppendLine("  " + go.name + ": " + text.text.Replace("\n", " "));
		return sb.ToString();
	}

	/// <summary>
	/// What a player sees marked, by name: the highlighted daily-bonus day, the truck's lock, each
	/// locked level tile, and the first-time hints while they show, with their fade.
	/// </summary>
	static string Mark(GameObject go)
	{
		LevelDetails tile = go.GetComponent<LevelDetails>();
		CanvasGroup hint = go.name.EndsWith("Hint") ? go.GetComponent<CanvasGroup>() : null;
		if (go.name == "Today")
			return go.transform.parent.name;
		if (go.name == "obj_lock")
			return go.name;
		if (tile && go.GetComponent<Image>().sprite == tile._lockImg)
			return go.name + "(locked)";
		if (hint && hint.alpha > 0)
			return go.name + "(alpha " + hint.alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")";
		return null;
	}
}
