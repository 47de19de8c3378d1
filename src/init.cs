/*
 * A bootstrap object that outlives scene loads, starts Google Play Games sign-in, and restores
 * saved progress before moving to the menu scene. Start assigns the EncryptedPlayerPrefs keys
 * before any read or write, initializes the Soomla store and caches the two currency balances,
 * then loads each belt, daily-task and stat value, writing a default for any key not yet stored.
 * The daily task set is regenerated when no generation date is stored or the stored one is a day
 * or more old. After loading prefabs from Resources it switches to "menu". The public fields are
 * the live values; SaveAll, CheckSendables and GenerateDailyTask write them back to storage.
 */
using Soomla;
using Soomla.Store;
using UnityEngine;
using System;
using System.Collections.Generic;

public class init : MonoBehaviour
{
	/// <summary>
	/// Component on this same GameObject; AdInter forwards to it.
	/// </summary>
	private amenu amenuGO;
	/// <summary>
	/// Marks the stage reached while loading resources in Start.
	/// </summary>
	private string debugStr;
	/// <summary>
	/// Looked up in Start, so UpdateSoomla, AddGolds and AddGems rely on Start having run.
	/// </summary>
	private VirtualCurrency goldV, gemV;
	
	/// <summary>
	/// golds and gems mirror store balances and are not kept in prefs; statScore is the current
	/// run's score, which CheckSendables compares and adds; soundState defaults to 100 and every
	/// other loaded value defaults to 0.
	/// </summary>
	public int golds, gems, statHighscore, statScore, statSpiritsKilled, statKilledBySpirits, statFall, statGoldCollected, statGemCollected, statResurrections, dailyTaskDone, dailyScore, dailySpiritsKilled, dailyKilledBySpirits, dailyFall, dailyGoldCollected, dailyGemCollected, dailyResurrections, doubleJumpEnabled, belt, beltCount, menuPressed, soundState;
	/// <summary>
	/// dailyTask always has seven slots; beltOwn is sized in Awake from beltCount.
	/// </summary>
	public int[] dailyTask = new int[7], beltOwn;
	/// <summary>
	/// Generation date as "yyyy/MM/dd", stored under key "dailyTaskGenerated2".
	/// </summary>
	public string dailyTaskGenerated;
	/// <summary>
	/// Eleven prefabs, index i holding platform00 through platform10 in order.
	/// </summary>
	public List<GameObject> platforms;
	public GameObject Collectible_blue, Collectible_red, FlyingEnemy_A;
	
	void Awake ()
	{
		amenuGO = gameObject.GetComponent<amenu>();
		// Keeps this object, and its loaded values, alive through the LoadLevel("menu") at the end
		// of Start.
		DontDestroyOnLoad (gameObject);
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		beltCount = 7;
		beltOwn = new int[beltCount];
		// Belt 0 is always owned; the load and save loops start at 1, so index 0 never touches
		// prefs.
		beltOwn[0] = 1;
		
		// Runs in Awake so sign-in is under way before Start and before the menu loads.
		TryLogin();
	}
	
	void Start ()
	{
		// Assigned first in Start, ahead of every HasKey, GetInt and SetInt call below.
		EncryptedPlayerPrefs.keys = new string[5];
		EncryptedPlayerPrefs.keys[0] = "PREFS_KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys[1] = "PREFS_KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[2] = "PREFS_KEY_PLACEHOLDER_2";
		EncryptedPlayerPrefs.keys[3] = "PREFS_KEY_PLACEHOLDER_3";
		EncryptedPlayerPrefs.keys[4] = "PREFS_KEY_PLACEHOLDER_4";
		
		// The store must be initialized before item lookups; the as cast yields null if an id is
		// not a VirtualCurrency.
		SoomlaStore.Initialize(new NRAssets());
		goldV = StoreInfo.GetItemByItemId("medkit") as VirtualCurrency;
		gemV = StoreInfo.GetItemByItemId("credit") as VirtualCurrency;
		
		UpdateSoomla();
		
		//beltOwn
		for (int i = 1; i < beltCount; ++i)
		{
			// Slots 1..6 read keys beltOwn1..beltOwn6; a missing key is created holding the slot's
			// current value, 0 from the new array.
			if (EncryptedPlayerPrefs.HasKey("beltOwn"+i))
			{
				beltOwn[i] = EncryptedPlayerPrefs.GetInt("beltOwn"+i);
			}
			else
			{
				Save ("beltOwn"+i, beltOwn[i]);
			}
		}
		
		//dailyTask
		for (int i = 0; i < dailyTask.Length; ++i)
		{
			// Same read-or-create pattern for dailyTask0..dailyTask6; GenerateDailyTask below may
			// then overwrite them.
			if (EncryptedPlayerPrefs.HasKey("dailyTask"+i))
			{
				dailyTask[i] = EncryptedPlayerPrefs.GetInt("dailyTask"+i);
			}
			else
			{
				Save ("dailyTask"+i, dailyTask[i]);
			}
		}
		
		//statSpiritsKilled
		if (EncryptedPlayerPrefs.HasKey("statSpiritsKilled"))
		{
			// Each counter below follows this pattern: read if present, otherwise set the default
			// and store it so the key exists on the next launch.
			statSpiritsKilled = EncryptedPlayerPrefs.GetInt("statSpiritsKilled");
		}
		else
		{
			statSpiritsKilled = 0;
			Save ("statSpiritsKilled", statSpiritsKilled);
		}
		
		//statKilledBySpirits
		if (EncryptedPlayerPrefs.HasKey("statKilledBySpirits"))
		{
			statKilledBySpirits = EncryptedPlayerPrefs.GetInt("statKilledBySpirits");
		}
		else
		{
			statKilledBySpirits = 0;
			Save ("statKilledBySpirits", statKilledBySpirits);
		}
		
		//statFall
		if (EncryptedPlayerPrefs.HasKey("statFall"))
		{
			statFall = EncryptedPlayerPrefs.GetInt("statFall");
		}
		else
		{
			statFall = 0;
			Save ("statFall", statFall);
		}
		
		//statGoldCollected
		if (EncryptedPlayerPrefs.HasKey("statGoldCollected"))
		{
			statGoldCollected = EncryptedPlayerPrefs.GetInt("statGoldCollected");
		}
		else
		{
			statGoldCollected = 0;
			Save ("statGoldCollected", statGoldCollected);
		}
		
		//statGemCollected
		if (EncryptedPlayerPrefs.HasKey("statGemCollected"))
		{
			statGemCollected = EncryptedPlayerPrefs.GetInt("statGemCollected");
		}
		else
		{
			statGemCollected = 0;
			Save ("statGemCollected", statGemCollected);
		}
		
		//statResurrections
		if (EncryptedPlayerPrefs.HasKey("statResurrections"))
		{
			statResurrections = EncryptedPlayerPrefs.GetInt("statResurrections");
		}
		else
		{
			statResurrections = 0;
			Save ("statResurrections", statResurrections);
		}
		
		//statHighscore
		if (EncryptedPlayerPrefs.HasKey("statHighscore"))
		{
			statHighscore = EncryptedPlayerPrefs.GetInt("statHighscore");
		}
		else
		{
			statHighscore = 0;
			Save ("statHighscore", statHighscore);
		}
		
		//dailyTaskDone
		if (EncryptedPlayerPrefs.HasKey("dailyTaskDone"))
		{
			dailyTaskDone = EncryptedPlayerPrefs.GetInt("dailyTaskDone");
		}
		else
		{
			dailyTaskDone = 0;
			Save ("dailyTaskDone", dailyTaskDone);
		}
		
		//dailyScore
		if (EncryptedPlayerPrefs.HasKey("dailyScore"))
		{
			dailyScore = EncryptedPlayerPrefs.GetInt("dailyScore");
		}
		else
		{
			dailyScore = 0;
			Save ("dailyScore", dailyScore);
		}
		
		//dailySpiritsKilled
		if (EncryptedPlayerPrefs.HasKey("dailySpiritsKilled"))
		{
			dailySpiritsKilled = EncryptedPlayerPrefs.GetInt("dailySpiritsKilled");
		}
		else
		{
			dailySpiritsKilled = 0;
			Save ("dailySpiritsKilled", dailySpiritsKilled);
		}
		
		//dailyKilledBySpirits
		if (EncryptedPlayerPrefs.HasKey("dailyKilledBySpirits"))
		{
			dailyKilledBySpirits = EncryptedPlayerPrefs.GetInt("dailyKilledBySpirits");
		}
		else
		{
			dailyKilledBySpirits = 0;
			Save ("dailyKilledBySpirits", dailyKilledBySpirits);
		}
		
		//dailyFall
		if (EncryptedPlayerPrefs.HasKey("dailyFall"))
		{
			dailyFall = EncryptedPlayerPrefs.GetInt("dailyFall");
		}
		else
		{
			dailyFall = 0;
			Save ("dailyFall", dailyFall);
		}
		
		//dailyGoldCollected
		if (EncryptedPlayerPrefs.HasKey("dailyGoldCollected"))
		{
			dailyGoldCollected = EncryptedPlayerPrefs.GetInt("dailyGoldCollected");
		}
		else
		{
			dailyGoldCollected = 0;
			Save ("dailyGoldCollected", dailyGoldCollected);
		}
		
		//dailyGemCollected
		if (EncryptedPlayerPrefs.HasKey("dailyGemCollected"))
		{
			dailyGemCollected = EncryptedPlayerPrefs.GetInt("dailyGemCollected");
		}
		else
		{
			dailyGemCollected = 0;
			Save ("dailyGemCollected", dailyGemCollected);
		}
		
		//dailyResurrections
		if (EncryptedPlayerPrefs.HasKey("dailyResurrections"))
		{
			dailyResurrections = EncryptedPlayerPrefs.GetInt("dailyResurrections");
		}
		else
		{
			dailyResurrections = 0;
			Save ("dailyResurrections", dailyResurrections);
		}
		
		//doubleJumpEnabled
		if (EncryptedPlayerPrefs.HasKey("doubleJumpEnabled"))
		{
			doubleJumpEnabled = EncryptedPlayerPrefs.GetInt("doubleJumpEnabled");
		}
		else
		{
			doubleJumpEnabled = 0;
			Save ("doubleJumpEnabled", doubleJumpEnabled);
		}
		
		//belt
		if (EncryptedPlayerPrefs.HasKey("belt"))
		{
			belt = EncryptedPlayerPrefs.GetInt("belt");
		}
		else
		{
			belt = 0;
			Save ("belt", belt);
		}
		
		//menuPressed
		if (EncryptedPlayerPrefs.HasKey("menuPressed"))
		{
			menuPressed = EncryptedPlayerPrefs.GetInt("menuPressed");
		}
		else
		{
			menuPressed = 0;
			Save ("menuPressed", menuPressed);
		}
		
		//soundState
		if (EncryptedPlayerPrefs.HasKey("soundState"))
		{
			soundState = EncryptedPlayerPrefs.GetInt("soundState");
		}
		else
		{
			// The only non-zero default.
			soundState = 100;
			Save ("soundState", soundState);
		}
		
		
		//dailyTaskGenerated
		if (EncryptedPlayerPrefs.HasKey("dailyTaskGenerated2"))
		{
			dailyTaskGenerated = EncryptedPlayerPrefs.GetString ("dailyTaskGenerated2");
			DateTime dt;
			// If parsing fails, dt stays DateTime.MinValue, so the difference is huge and a new
			// task set is generated.
			DateTime.TryParse(dailyTaskGenerated, out dt);
			TimeSpan ts = DateTime.Now - dt;
			// The stored date has no time, so it reads as midnight; opening at 09:00 the next day
			// gives 1 day 9 hours, Days 1, and regenerates, while a clock set back gives a
			// negative span and does not.
			if (ts.Days > 0)
			{
				GenerateDailyTask();
			}
		}
		else
		{
			GenerateDailyTask();
		}
		
		//collectibles and platforms
		debugStr = "resLoad";
		
		// The as cast yields null when an asset is missing or not a GameObject.
		Collectible_blue = Resources.Load("Collectible_blue") as GameObject;
		Collectible_red = Resources.Load("Collectible_red") as GameObject;
		FlyingEnemy_A = Resources.Load("FlyingEnemy_A") as GameObject;
		
		debugStr = "resLoad1Done";

		platforms = new List<GameObject>();
		platforms.Add (Resources.Load("platform00") as GameObject);
		platforms.Add (Resources.Load("platform01") as GameObject);
		platforms.Add (Resources.Load("platform02") as GameObject);
		platforms.Add (Resources.Load("platform03") as GameObject);
		platforms.Add (Resources.Load("platform04") as GameObject);
		platforms.Add (Resources.Load("platform05") as GameObject);
		platforms.Add (Resources.Load("platform06") as GameObject);
		platforms.Add (Resources.Load("platform07") as GameObject);
		platforms.Add (Resources.Load("platform08") as GameObject);
		platforms.Add (Resources.Load("platform09") as GameObject);
		platforms.Add (Resources.Load("platform10") as GameObject);

		debugStr = "resLoad2Done";
		
		// Leaves the bootstrap scene; this object survives because of DontDestroyOnLoad in Awake.
		Application.LoadLevel("menu");
	}
	
	void Update ()
	{

	}
	
	/// <summary>
	/// Call after any balance change so golds and gems match the store.
	/// </summary>
	public void UpdateSoomla()
	{
		golds = goldV.GetBalance();
		gems = gemV.GetBalance();
	}
	
	public void Save (string s, int value)
	{
		EncryptedPlayerPrefs.SetInt(s, value);
	}
	
	/// <summary>
	/// Writes belts 1..beltCount-1 and the stat and daily counters; statHighscore, menuPressed,
	/// soundState and dailyTask are stored only by their own code paths.
	/// </summary>
	public void SaveAll()
	{
		for (int i = 1; i < beltCount; ++i)
		{
			Save("beltOwn"+i, beltOwn[i]);
		}
		Save ("statSpiritsKilled", statSpiritsKilled);
		Save ("statKilledBySpirits", statKilledBySpirits);
		Save ("statFall", statFall);
		Save ("statGoldCollected", statGoldCollected);
		Save ("statGemCollected", statGemCollected);
		Save ("statResurrections", statResurrections);
		Save ("doubleJumpEnabled", doubleJumpEnabled);
		Save ("belt", belt);
		Save ("dailyTaskDone", dailyTaskDone);
		Save ("dailyScore", dailyScore);
		Save ("dailySpiritsKilled", dailySpiritsKilled);
		Save ("dailyKilledBySpirits", dailyKilledBySpirits);
		Save ("dailyFall", dailyFall);
		Save ("dailyGoldCollected", dailyGoldCollected);
		Save ("dailyGemCollected", dailyGemCollected);
		Save ("dailyResurrections", dailyResurrections);
	}
	
	public void AddGolds (int value)
	{
		// Grants value units of the "medkit" currency through the store, then refreshes the cached
		// balance.
		StoreInventory.GiveItem("medkit", value);
		UpdateSoomla();
	}
	
	public void AddGems (int value)
	{
		StoreInventory.GiveItem("credit", value);
		UpdateSoomla();
	}
	
	public void AdInter()
	{
		amenuGO.ShowAd();
	}
	
	public void TryLogin()
	{
		// Default configuration; activating makes Play Games the Social platform, and the empty
		// callback ignores the sign-in result, which CheckSendables checks through
		// Social.localUser.authenticated.
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
		GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
		GooglePlayGames.PlayGamesPlatform.Activate();
		Social.localUser.Authenticate( (bool success) => {});
	}
	
	/// <summary>
	/// End-of-run step: stores a new high score, adds the run score to dailyScore (stored later by
	/// SaveAll), and reports only when signed in.
	/// </summary>
	public void CheckSendables()
	{
		//highscore
		if (statScore > statHighscore)
		{
			statHighscore = statScore;
			Save ("statHighscore",statHighscore);
		}
		dailyScore += statScore;
		//social
		if (Social.localUser.authenticated)
		{
			Social.ReportScore(statScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {});
			// Each achievement is reported fully complete once its lifetime counter reaches 10;
			// statFall at 10 reports, at 9 does not, and it is reported again on every call
			// afterward.
			if (statSpiritsKilled > 9)
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_1", 100.0f, (bool success) => {});
			if (statKilledBySpirits > 9)
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_2", 100.0f, (bool success) => {});
			if (statFall > 9)
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_3", 100.0f, (bool success) => {});
			if (statGoldCollected > 9)
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_4", 100.0f, (bool success) => {});
			if (statGemCollected > 9)
			Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER_5", 100.0f, (bool success) => {});
		}
	}
	
	public void GenerateDailyTask()
	{
		//RESET EVERYTHING DAMN!!!!!
		for (int i = 0; i < dailyTask.Length; ++i)
		{
			// Clears all seven slots, in memory and in prefs, before new ones are picked.
			dailyTask[i] = 0;
			Save ("dailyTask"+i, dailyTask[i]);
		}
		dailyTaskGenerated = DateTime.Now.ToString("yyyy/MM/dd");
		EncryptedPlayerPrefs.SetString ("dailyTaskGenerated2", dailyTaskGenerated);
		dailyTaskDone = 0;
		dailyScore = 0;
		dailySpiritsKilled = 0;
		dailyKilledBySpirits = 0;
		dailyFall = 0;
		dailyGoldCollected = 0;
		dailyGemCollected = 0;
		dailyResurrections = 0;
		Save ("dailyTaskDone", dailyTaskDone);
		Save ("dailyScore", dailyScore);
		Save ("dailySpiritsKilled", dailySpiritsKilled);
		Save ("dailyKilledBySpirits", dailyKilledBySpirits);
		Save ("dailyFall", dailyFall);
		Save ("dailyGoldCollected", dailyGoldCollected);
		Save ("dailyGemCollected", dailyGemCollected);
		Save ("dailyResurrections", dailyResurrections);
		//GENERATE
		dailyTask[UnityEngine.Random.Range(0,dailyTask.Length)] = UnityEngine.Random.Range(1,2);
		dailyTask[UnityEngine.Random.Range(0,dailyTask.Length)] = UnityEngine.Random.Range(1,3);
		dailyTask[UnityEngine.Random.Range(0,dailyTask.Length)] = UnityEngine.Random.Range(1,4);
		//SCALE
		dailyTask[0] = dailyTask[0]*4; //score
		dailyTask[1] = dailyTask[1]*2; //spiritsKilled
		dailyTask[4] = dailyTask[4]*3; //gold
		// Stored after scaling so the saved targets match those in memory.
		for (int i = 0; i < dailyTask.Length; ++i)
		{
			Save ("dailyTask"+i, dailyTask[i]);
		}
	}
}
