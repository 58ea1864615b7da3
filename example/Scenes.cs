// Stand-ins for the scene files: each builder creates a scene's objects and fills every serialized
// field the scripts read, as the editor would. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code. GameHost.Launch registers these builders under their scene
/// names and builds Launch directly. Launch, MenuScene and UpHillTheme end with FillAll;
/// LoadingPage does not.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Every object made by Page, across all scenes built so far. Entries are added here and never
	/// removed. GameHost.Screen keeps only the active ones to list the open pages.
	/// </summary>
	public static readonly HashSet<GameObject> pages = new HashSet<GameObject>();

	// Where a script's field stands for a button of its page, the button's name.
	static readonly Dictionary<string, string> buttonOfField = new Dictionary<string, string>
	{
		{ "obj_Play", "Play" }, { "obj_PlayBtn", "Play" }, { "obj_BackBtn", "Back" }, { "obj_MenuBtn", "Back" },
		{ "obj_NextBtn", "Next" }, { "obj_RetryBtn", "Retry" }, { "obj_2XBtn", "2X" }, { "obj_MoreGames", "MoreGames" },
		{ "obj_Next", "Next" }, { "obj_Prev", "Prev" }, { "obj_Buy", "BuyTruck" }, { "obj_FbShare", "SharePurchase" },
		{ "obj_VideoToUnlock", "VideoPurchase" }, { "obj_FreeCashBtn", "Free" }, { "obj_UnlockAllLevels", "UnlockLevels" },
		{ "btn_Rate", "Rate" }, { "btn_FC_FB", "FreeCashLike" }, { "btn_FC_INSTA", "FreeCashInsta" },
		{ "btn_FC_TWEET", "FreeCashTweet" }, { "btn_FC_YOUTUBE", "FreeCashYoutube" }, { "btn_UnlockLevels", "UnlockLevels" },
		{ "btn_UnlockVehicles", "UnlockAllTrucks" }, { "btn_UnlockLevels_Store", "Levels" },
		{ "btn_UnlockVehicles_Store", "Trucks" }, { "btn_UnlockAll", "All" }
	};

	// Where a script's text sits on a button, the button's name; a page without that button leaves
	// the text unassigned.
	static readonly Dictionary<string, string> buttonOfText = new Dictionary<string, string>
	{
		{ "txt_VideoCount", "VideoPurchase" }, { "txt_TruckCost", "BuyTruck" }, { "txt_VideoCoins", "FreeVideo" },
		{ "txt_UnlockLevels", "Levels" }, { "txt_UpgradeComplete", "Trucks" }, { "txt_UnlockAll", "All" },
		{ "txt_Buy1", "Buy1" }, { "txt_Buy2", "Buy2" }, { "txt_Buy3", "Buy3" }, { "txt_Buy4", "Buy4" }, { "txt_Buy5", "Buy5" },
		{ "txt_Coin1", "Buy1" }, { "txt_Coin2", "Buy2" }, { "txt_Coin3", "Buy3" }, { "txt_Coin4", "Buy4" }, { "txt_Coin5", "Buy5" }
	};

	/// <summary>
	/// Indexed by TruckFor(level) - 1, so it covers levels 1 to 15. Level 16 would give index 5.
	/// </summary>
	static readonly string[] ordinals = { "1st", "2nd", "3rd", "4th", "5th" };

	/// <summary>
	/// Integer division groups levels in threes. Levels 1-3 give truck 1, levels 4-6 give truck 2,
	/// and level 7 gives (7+2)/3 = 3.
	/// </summary>
	static int TruckFor(int level) { return (level + 2) / 3; }
	/// <summary>
	/// Shared by LevelTile and Level, so a tile and its level agree on time. Level 1 gives 70 and
	/// level 5 gives 110.
	/// </summary>
	static int TimeOf(int level) { return 60 + 10 * level; }

	/// <summary>The first scene's persistent objects; it goes on to LoadingPage.</summary>
	public static void Launch()
	{
		GameObject sounds = new GameObject("SoundsHandler", typeof(SoundsHandler));
		// The clip order matches eBGSoundSource, where Menu is 0 and GamePlay is 1.
		sounds.GetComponent<SoundsHandler>()._BGSounds = new[] { new AudioClip { name = "MenuMusic" }, new AudioClip { name = "GamePlayMusic" } };
		// ExternalInterfaceHandler and AchievementsHandler call DontDestroyOnLoad in Awake, so
		// these objects outlive later scene loads.
		new GameObject("ExternalInterfaceHandler", typeof(ExternalInterfaceHandler), typeof(DailyBonusScript));
		new GameObject("AdsManager", typeof(AdsManager), typeof(MyAdsManager), typeof(Purchaser), typeof(PlayGameServicesHandler), typeof(FacebookHandler));
		new GameObject("AchievementsHandler", typeof(AchievementsHandler));
		new GameObject("BackButton", typeof(BackButtonScript));
		// Fields that are already set are skipped. Objects kept from earlier scenes are therefore
		// not filled again when later scenes run FillAll.
		FillAll();
	}

	public static void LoadingPage()
	{
		GameObject canvas = Ui("Canvas", null, typeof(LoadingPageHandler));
		Txt("Loading", canvas).text = "Loading...";
	}

	public static void MenuScene()
	{
		// MenuPageHandler is added after the canvas exists, so its fields can be assigned below
		// before FillAll sees them.
		GameObject canvas = Ui("Canvas", null);
		MenuPageHandler menu = canvas.AddComponent<MenuPageHandler>();
		Ui("Coins", canvas, typeof(UpdateCoinCount));
		GameObject coinBar = Ui("CoinBar", canvas, typeof(ButtonClickAnimation));
		// Buttons returns objects in the order of the names given, so [0] is CoinShop.
		menu.obj_PlusButton = Buttons(coinBar, "CoinShop")[0];

		menu.obj_Menu = Page("Menu", canvas, typeof(MenuAnimationHandler));
		// Index 3 is SignIn. The sign-in text becomes a child of that button.
		menu.txt_SignInText = Txt("SignInText", Buttons(menu.obj_Menu, "Play", "Settings", "Store", "SignIn", "LB", "Ach", "FreeCash", "MoreGames", "Rate")[3]);

		menu.obj_LevelSelection = Page("LevelSelection", canvas, typeof(LevelSelectionAnimationHandler));
		menu.obj_PlayBtn = Buttons(menu.obj_LevelSelection, "Play", "Back", "UnlockLevels", "FreeCash", "MoreGames")[0];
		GameObject strip = Ui("LevelStrip", menu.obj_LevelSelection, typeof(SwipeControl));
		menu._ctrl = strip.GetComponent<SwipeControl>();
		// One tile per level, named Level1 upward, all under the strip that SwipeControl drags.
		menu._lvlObjects = Enumerable.Range(1, StaticVariables.iTotalLevels).Select(i => LevelTile(i, strip)).ToArray();
		menu.txt_LevelTime = Txt("LevelTime", menu.obj_LevelSelection);
		menu.txt_TruckReq = Txt("TruckRequired", menu.obj_LevelSelection);

		menu.obj_Shop = Page("Shop", canvas, typeof(LevelSelectionAnimationHandler), typeof(StoreHandler));
		Buttons(menu.obj_Shop, "Buy1", "Buy2", "Buy3", "Buy4", "Buy5", "FreeVideo", "FreeCash", "MoreGames", "Back");

		menu.obj_Store = Page("Store", canvas, typeof(LevelSelectionAnimationHandler), typeof(StoreHandler));
		Buttons(menu.obj_Store, "Levels", "Trucks", "All", "FreeCash", "MoreGames", "Back");

		menu.obj_DailyBonus = Page("DailyBonus", canvas, typeof(LevelSelectionAnimationHandler), typeof(DailyBonusUIHandler));
		Buttons(menu.obj_DailyBonus, "Claim", "DailyBonusClose");
		// Six day buttons, each with a Today child. Mark reports the day whose Today child is
		// active.
		menu.obj_DailyBonus.GetComponent<DailyBonusUIHandler>()._TodayButton = Enumerable.Range(1, 6).Select(day =>
		{
			GameObject button = Ui("Day" + day, menu.obj_DailyBonus, typeof(Image));
			Ui("Today", button);
			return button.GetComponent<Image>();
		}).ToArray();

		menu.obj_TruckSelection = Page("TruckSelection", canvas, typeof(TruckSelectionHandler));
		Buttons(menu.obj_TruckSelection, "Play", "Back", "Next", "Prev", "BuyTruck", "VideoPurchase", "SharePurchase", "UnlockAllTrucks", "Free", "FreeCash", "MoreGames");
		TruckSelectionHandler trucks = menu.obj_TruckSelection.GetComponent<TruckSelectionHandler>();
		// Five trucks, matching the five TruckDetails entries below by index.
		trucks.Trucks = Enumerable.Range(1, 5).Select(i => Ui("Truck" + i, menu.obj_TruckSelection)).ToArray();
		// Truck 1 has speed 60, capacity 1000 and costs nothing. Truck 2 needs 3 videos. Truck 4
		// costs 5000 and truck 5 costs 10000.
		trucks._TruckDetails = Enumerable.Range(1, 5).Select(i => new TruckDetails
		{
			speed = 50 + 10 * i, gallonsCapacity = 1000 * i, videoToUnlock = i == 2 ? 3 : 0, BuyCost = i > 3 ? 5000 * (i - 3) : 0
		}).ToArray();

		menu.obj_Restrction = Page("Restriction", canvas);
		Buttons(menu.obj_Restrction, "OK");
		menu.txt_RestrictionText = Txt("RestrictionText", menu.obj_Restrction);

		menu.obj_FreeCashPage = Page("FreeCash", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(menu.obj_FreeCashPage, "FreeCashLike", "FreeCashInsta", "FreeCashTweet", "FreeCashYoutube", "FreeCashVideo", "FreeCash", "MoreGames", "Back");

		menu.obj_Settings = Page("Settings", canvas, typeof(LevelSelectionAnimationHandler));
		menu.txt_SoundsText = Txt("SoundsText", Buttons(menu.obj_Settings, "Sounds", "Promo", "FreeCash", "MoreGames", "Back")[0]);
		menu.Img_Sound = Ui("SoundIcon", menu.obj_Settings, typeof(Image)).GetComponent<Image>();

		menu.obj_Rate1 = Page("Rate1", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(menu.obj_Rate1, "RateYes", "RateNo");
		menu.obj_Rate2 = Page("Rate2", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(menu.obj_Rate2, "RateNow", "RateLater");

		menu.obj_Discount = Page("Discount", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(menu.obj_Discount, "Discount", "DiscountCancel");
		menu.txt_DiscountDes = Txt("DiscountDescription", menu.obj_Discount);
		menu.txt_DiscountOldCost = Txt("DiscountOldCost", menu.obj_Discount);
		menu.txt_DiscountNewCost = Txt("DiscountNewCost", menu.obj_Discount);
		FillAll();
	}

	public static void UpHillTheme()
	{
		GameObject canvas = Ui("Canvas", null);
		InGameUIHandler ui = canvas.AddComponent<InGameUIHandler>();
		ui.obj_InGame = Page("InGame", canvas, typeof(GameTimerHandler));
		// InGame is the only page this file makes active at build time. Every other Page starts
		// inactive.
		ui.obj_InGame.SetActive(true);
		Buttons(ui.obj_InGame, "Pause");
		// The hints start inactive. Mark reports each one with its alpha only while it is active
		// and its alpha is above zero.
		GameObject[] hints = new[] { "AccelerateHint", "BrakeHint", "LeftHint", "RightHint", "TimerHint" }.Select(name =>
		{
			GameObject hint = Ui(name, ui.obj_InGame, typeof(CanvasGroup));
			hint.SetActive(false);
			return hint;
		}).ToArray();
		// The array order follows the names above: accelerate, brake, left, right, timer.
		ui.obj_AccIns = hints[0]; ui.obj_BreakIns = hints[1]; ui.obj_LeftIns = hints[2]; ui.obj_RightIns = hints[3]; ui.obj_TimerIns = hints[4];

		ui.obj_Pause = Page("Pause", canvas, typeof(LevelSelectionAnimationHandler));
		// Index 1 is Sounds, so the sound text sits on that button.
		ui.txt_SoundsText = Txt("SoundsText", Buttons(ui.obj_Pause, "Resume", "Sounds", "Retry", "Back", "FreeCash", "MoreGames")[1]);
		ui.Img_Sound = Ui("SoundIcon", ui.obj_Pause, typeof(Image)).GetComponent<Image>();

		ui.obj_LevelComplete = Page("LevelComplete", canvas, typeof(LevelCompleteAnimationHandler));
		Buttons(ui.obj_LevelComplete, "Next", "Retry", "Back", "2X", "Like", "WhatsApp", "Share", "FreeCash", "MoreGames");
		ui.obj_LevelFail = Page("LevelFail", canvas, typeof(LevelFailAnimationHandler));
		Buttons(ui.obj_LevelFail, "Retry", "Back", "UnlockLevels", "FreeCash", "MoreGames");
		ui.obj_Resume = Page("Resume", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(ui.obj_Resume, "ResumeVideo", "ResumeCancel");
		ui.txt_ResumeDescrption = Txt("ResumeDescription", ui.obj_Resume);
		ui.obj_Rate = Page("RatePopup", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(ui.obj_Rate, "RateYes", "RateNo");
		ui.txt_RateDes = Txt("RateDescription", ui.obj_Rate);
		ui.obj_Share = Page("SharePopup", canvas, typeof(LevelSelectionAnimationHandler));
		Buttons(ui.obj_Share, "ShareYes", "ShareNo");
		ui.txt_ShareDes = Txt("ShareDescription", ui.obj_Share);

		new GameObject("StPt");
		new GameObject("RCCCamera", typeof(RCC_Camera));
		new GameObject("MapCanvas");
		LevelManager manager = new GameObject("LevelManager", typeof(LevelManager)).GetComponent<LevelManager>();
		manager.txt_LevelNo = Txt("LevelNo", ui.obj_InGame);
		GameObject levels = new GameObject("Levels");
		// The level count matches the tiles built in MenuScene, one LevelData per level under the
		// Levels root.
		manager._Levels = Enumerable.Range(1, StaticVariables.iTotalLevels).Select(i => Level(i, levels)).ToArray();
		GameObject trucks = new GameObject("Trucks");
		// Five trucks, the same count as TruckSelection's details.
		manager._Trucks = Enumerable.Range(1, 5).Select(i => Truck(i, trucks)).ToArray();
		FillAll();
	}

	/// <summary>
	/// For level 5 this gives truckReq 2, truckReqString "2nd" and TimeToComplete 110.
	/// </summary>
	static LevelDetails LevelTile(int level, GameObject strip)
	{
		GameObject tile = Ui("Level" + level, strip, typeof(Image), typeof(LevelDetails));
		Ui("Number", tile);
		Ui("PlayIcon", tile, typeof(Image));
		LevelDetails details = tile.GetComponent<LevelDetails>();
		details.levelNo = level;
		details.truckReq = TruckFor(level);
		details.truckReqString = ordinals[TruckFor(level) - 1];
		details.TimeToComplete = TimeOf(level);
		return details;
	}

	/// <summary>A level of the game scene: two drop-offs, a reset point, hills and water.</summary>
	static LevelData Level(int level, GameObject parent)
	{
		LevelData data = Obj("Level" + level, parent, typeof(LevelData)).GetComponent<LevelData>();
		// The second drop-off is kept as t_EndPoint. The first is reachable only by its name.
		data.i_TotalEndPoints = 2;
		data.i_LevelTime = TimeOf(level);
		DropOff("EndPoint1", data.gameObject, 1000);
		data.t_EndPoint = DropOff("EndPoint2", data.gameObject, 3000);
		GameObject reset = Obj("ResetPoint1", data.gameObject, typeof(Collider));
		reset.GetComponent<Collider>().isTrigger = true;
		// The chained assignment gives the reset trigger and its RespawnPoint child the same
		// position, z 500.
		reset.transform.position = Obj("RespawnPoint", reset).transform.position = new Vector3(0, 0, 500);
		Obj("Hills", data.gameObject, typeof(Collider));
		// The water is a trigger while the hills are a plain collider. GameHost.Drive therefore
		// sends OnTriggerEnter for water and OnCollisionEnter for hills.
		Obj("WaterProDaytime", data.gameObject, typeof(Collider)).GetComponent<Collider>().isTrigger = true;
		return data;
	}

	static Transform DropOff(string name, GameObject level, float z)
	{
		GameObject point = Obj(name, level, typeof(Collider), typeof(EndTriggerScript));
		// Each drop-off is tagged EndPoint and made a trigger, so driving to it goes through
		// OnTriggerEnter.
		point.tag = "EndPoint";
		point.GetComponent<Collider>().isTrigger = true;
		GameObject parking = Obj("ParkingSpot", point);
		// The drop-off and its ParkingSpot share one position. The z values are 1000 and 3000 for
		// the two drop-offs.
		point.transform.position = parking.transform.position = new Vector3(0, 0, z);
		point.GetComponent<EndTriggerScript>().t_EndpointResetter = parking.transform;
		return point.transform;
	}

	static GameObject Truck(int number, GameObject parent)
	{
		GameObject truck = Obj("Truck" + number, parent, typeof(TruckController), typeof(RCC_CarControllerV3), typeof(Rigidbody), typeof(Collider));
		TruckController controller = truck.GetComponent<TruckController>();
		controller._trailor = Obj("Trailer", truck, typeof(Rigidbody)).transform;
		// Two cars, paired by index with the two seats on the next line.
		controller.carsofTurck = new CarsOfTheTruck { cars = new[] { Obj("Car1", truck, typeof(Rigidbody)), Obj("Car2", truck, typeof(Rigidbody)) } };
		controller.carsRestPositins = new[] { Obj("CarSeat1", truck).transform, Obj("CarSeat2", truck).transform };
		return truck;
	}

	static GameObject Obj(string name, GameObject parent, params Type[] types)
	{
		GameObject go = new GameObject(name, types);
		// With no parent the object stays at the top level.
		if (parent) go.transform.SetParent(parent.transform);
		return go;
	}

	static GameObject Ui(string name, GameObject parent, params Type[] types)
	{
		// RectTransform is listed first so every UI object gets it ahead of the requested
		// components.
		return Obj(name, parent, new[] { typeof(RectTransform) }.Concat(types).ToArray());
	}

	/// <summary>Pages start inactive, as in the scenes.</summary>
	static GameObject Page(string name, GameObject canvas, params Type[] types)
	{
		GameObject page = Ui(name, canvas, types);
		page.SetActive(false);
		pages.Add(page);
		return page;
	}

	static GameObject[] Buttons(GameObject page, params string[] names)
	{
		// Each button gets an Image, because GameHost.Tap refuses a tap when the Image's
		// raycastTarget is off.
		return names.Select(name => Ui(name, page, typeof(Image), typeof(Button), typeof(ButtonClickAnimation))).ToArray();
	}

	static Text Txt(string name, GameObject parent)
	{
		return Ui(name, parent, typeof(Text)).GetComponent<Text>();
	}

	static void FillAll()
	{
		// Both lists are snapshots, because Fill adds new child objects while the loop runs.
		foreach (GameObject go in UnityPlayer.roots.ToList().SelectMany(GameHost.Tree).ToList())
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				Fill(mb, go);
	}

	/// <summary>
	/// Fills the serialized fields still unassigned: a GameObject or component becomes the page's
	/// button it stands for, a button's text a new child of that button, else a new child named
	/// after the field (a text whose button the page lacks stays unassigned); art and sound get blank
	/// placeholders, arrays stay empty, [Serializable] classes are made and filled in turn. Fields
	/// marked HideInInspector stay as the scripts leave them.
	/// </summary>
	static void Fill(object target, GameObject owner)
	{
		foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			// A field is skipped when it is declared outside the game's assembly, is already
			// non-null, is neither public nor marked SerializeField, or is marked HideInInspector.
			if (f.DeclaringType.Assembly != typeof(StaticVariables).Assembly || f.GetValue(target) != null
				|| !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector)))
				continue;
			Type t = f.FieldType;
			object value = null;
			if (t == typeof(string))
				value = "";
			else if (t == typeof(Sprite))
				value = new Sprite { name = f.Name };
			else if (t == typeof(AudioClip))
				value = new AudioClip { name = f.Name };
			else if (t.IsArray)
				value = Array.CreateInstance(t.GetElementType(), 0);
			else if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				// A field named as a button takes the first object of that name in depth-first
				// order under the script's object. On TruckSelection, obj_Next becomes its Next
				// button.
				GameObject go = buttonOfField.TryGetValue(f.Name, out string button) ? GameHost.Tree(owner).FirstOrDefault(x => x.name == button) : null;
				// A text field mapped to a button becomes a new child of that button. On Store,
				// txt_UnlockLevels goes under Levels; on Shop, which has no Levels button, the
				// loop moves on and the field stays null.
				if (buttonOfText.TryGetValue(f.Name, out string onButton))
				{
					GameObject parent = GameHost.Tree(owner).FirstOrDefault(x => x.name == onButton);
					if (!parent) continue;
					go = Ui(f.Name, parent);
				}
				// When no mapped button is found, or none is mapped, a new child named after the
				// field is made under the script's object.
				go = go ?? Ui(f.Name, owner);
				// A Transform-typed field takes the object's transform. Any other component type
				// is added to the object and that component is stored.
				value = t == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
			}
			else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute)))
			{
				// The new instance is filled with the same owner, so its object fields become
				// children of the script's object.
				value = Activator.CreateInstance(t);
				Fill(value, owner);
			}
			// Unhandled types, such as value types, leave value null, and the field keeps whatever
			// the script set.
			if (value != null)
				f.SetValue(target, value);
		}
	}
}
