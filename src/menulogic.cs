/*
 * Runs the title screen's immediate-mode GUI with four panels: main, shop and belt, daily tasks,
 * and options. OnGUI picks the panel from menuBG's x position, which Update eases toward
 * menuBGPos, so buttons switch panels only by setting menuBGPos (0, 10 or -10) and dojo. Currency,
 * belts, sound and task progress live on the init component found in Awake and are changed and
 * saved through it. Soomla purchases report back through onMarketPurchase. Play starts a
 * one-second fade to black, after which the Ingame scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Soomla.Store;

public class menulogic : MonoBehaviour {

    /// <summary>
    /// Holds the init component from the GameObject named "init". Every balance, ownership flag and
    /// saved setting is read and written through it, so Awake must find it before any OnGUI call.
    /// </summary>
    private init ini;

    /// <summary>
    /// When true, the invisible hit-area buttons over some labels are drawn in the current label
    /// colour, so their rectangles show. The store, belt, task and options buttons set their colour
    /// without checking this flag, so they stay hidden either way.
    /// </summary>
    public bool debug;

    public Texture2D white;
    public Texture2D txGold;
    public Texture2D txGem;
    public Texture2D txBorder;
    public Texture2D txBelt;

    /// <summary>
    /// fadeOut is set once by the Play button and never cleared here. It disables input and keeps
    /// the black overlay growing until the scene changes.
    /// </summary>
    private bool fadeOut;
    private bool fadeIn;

    /// <summary>
    /// Start time of the current fade, measured on Time.timeSinceLevelLoad. It is never set before
    /// the fade-in, so it stays at its default 0 and the fade-in covers the first second after the
    /// scene loads.
    /// </summary>
    private float fadeTime;

    private int fadeProcess;

    /// <summary>
    /// Screen size is cached once in Awake. Every Rect and font size in OnGUI is derived from these
    /// two values.
    /// </summary>
    private int sW;
    private int sH;

    private Rect r;

    public GUISkin gsk;
    public GUIStyle gst;
    private GUIStyle myStyle;
    public Font fn;

    public GUISkin mySkin;
    private GUIStyle customButton;
    private GUIStyle customLabel;
    private GUIStyle customBox;

    /// <summary>
    /// Target x for menuBG: 0 shows the main panel, 10 the dojo or daily-task panel, and -10 the
    /// options panel.
    /// </summary>
    public int menuBGPos;
    /// <summary>
    /// Chooses which panel appears at the +10 position: true for the dojo shop and belt picker,
    /// false for the daily tasks.
    /// </summary>
    public bool dojo;
    public GameObject menuBG;

    /// <summary>
    /// Index of the belt being browsed in the dojo. It starts as the saved ini.belt and is written
    /// back to ini only when the player leaves with an owned belt selected.
    /// </summary>
    private int belt;

    void Awake()
    {
        // Find returns null if no object is named "init", and the lookups below would then throw.
        // The scene must contain that object before this menu wakes.
        ini = GameObject.Find("init").GetComponent<init>();
        // Subscribes for the life of this component. Each completed Soomla purchase refreshes
        // init's store-backed values.
        StoreEvents.OnMarketPurchase += onMarketPurchase;
        // soundState is stored as 0 to 100 and AudioListener.volume takes 0 to 1. For example, 100
        // becomes 1.0 and 0 mutes.
        AudioListener.volume = ini.soundState / 100f;
        fadeIn = true;
        sW = Screen.width;
        sH = Screen.height;
        belt = ini.belt;
        // Shows an interstitial ad when the counter is a multiple of 4 from 4 upward. For example,
        // values 4, 8 and 12 show one, while 0 through 3 and 5 do not.
        if (ini.menuPressed > 3 && ini.menuPressed % 4 == 0)
            ini.AdInter();
    }

    /// <summary>
    /// Soomla's purchase callback. The item, payload and extra data are ignored, and init re-reads
    /// its store state instead.
    /// </summary>
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload,
                                 Dictionary<string, string> extra)
    {
        ini.UpdateSoomla();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves a fraction Time.deltaTime of the remaining gap each frame. At 60 fps heading from
        // 0 to 10, the first step is about 0.17. The x position only approaches the target and
        // never lands on it exactly, which is why OnGUI uses thresholds of ±4 and ±6 instead of
        // equality. The y and z positions are forced to 0.
        menuBG.transform.position = new Vector3(Mathf.Lerp(menuBG.transform.position.x, menuBGPos, Time.deltaTime), 0, 0);
        // Quits the application on the Escape key from any panel.
        if (Input.GetKeyDown("escape"))
            Application.Quit();
    }


    /// <summary>
    /// Rebuilds its styles on every GUI event, then draws the panel matching menuBG's x and finally
    /// the fade overlays on top. Each section resets the alignment and size of the shared label
    /// style before it draws. Clickable items are drawn as a visible label plus an empty GUI.Button
    /// over the same Rect, made transparent through GUI.color.
    /// </summary>
    void OnGUI()
    {
        // The styles are copies built from the active skin's "box", "button" and "label" styles.
        // Changes made below therefore last only for this OnGUI call.
        customBox = new GUIStyle("box");
        customButton = new GUIStyle("button");
        customLabel = new GUIStyle("label");
        customLabel.font = fn;
        // Font sizes scale with screen height. For example, sH = 720 gives 50 pixels here.
        customLabel.fontSize = (int)(sH * 0.07f);
        customLabel.alignment = TextAnchor.UpperLeft;

        customButton.font = fn;
        customButton.fontSize = (int)(sH * 0.05f);
        customButton.alignment = TextAnchor.MiddleCenter;

        // A white tint grows as the background slides away from centre. At x = 10 the alpha is
        // about 0.67, and at x = 0 it is fully clear.
        GUI.color = new Color(1, 1, 1, Mathf.Abs(menuBG.transform.position.x / 15f));
        GUI.DrawTexture(new Rect(0, 0, sW, sH), white, ScaleMode.StretchToFill);
        GUI.color = new Color(1, 1, 1, 1);
        // No button answers while the fade-out to the game runs.
        GUI.enabled = !fadeOut;

        // Covers only x between -4 and 4, so while the background is moving between 4 and 6 (or -4
        // and -6), no panel is drawn and nothing is clickable.
        if (menuBG.transform.position.x > -4 && menuBG.transform.position.x < 4)
        {

            // Layout uses a 16 by 8 grid. sW / 16 is integer division, so a cell truncates: for sW
            // = 1000, one column is 62 pixels, not 62.5.
            r = new Rect(sW / 16 * 4, sH / 8 * (0 + 1), sW / 16 * 8, sH / 8 * 2);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.25f);
            GUI.color = Color.red;
            GUI.Label(r, "Ninja Run", customLabel);

            r = new Rect(sW / 16 * 6, sH / 8 * (6), sW / 16 * 4.5f, sH / 8 * 2);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.2f);
            GUI.color = Color.red;
            GUI.Label(r, "Play", customLabel);
            // Makes the hit-area button invisible while the label beneath stays visible. The
            // colour is restored to white after the button.
            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            if (GUI.Button(r, ""))
            {
                // Starts the fade-out from the current scene time. The fadeOut block at the end of
                // OnGUI measures its one second from here.
                fadeTime = Time.timeSinceLevelLoad;
                fadeOut = true;
            }
            GUI.color = Color.white;

            r = new Rect(sW / 16 * 1, sH / 8 * 2.5f, sW / 16 * 4, sH / 8 * 1.5f);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            GUI.color = Color.black;
            GUI.Label(r, "Daily Task", customLabel);

            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            if (GUI.Button(r, ""))
            {
                // Both Daily Task and Dojo slide to +10, and dojo decides which panel is drawn
                // there.
                menuBGPos = 10;
                dojo = false;
            }
            GUI.color = Color.white;

            r = new Rect(sW / 16 * 11, sH / 8 * 2.5f, sW / 16 * 4, sH / 8 * 1.5f);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            GUI.color = Color.black;
            GUI.Label(r, "Rate Game", customLabel);
            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            if (GUI.Button(r, ""))
            {
                // Opens this game's store listing through a market URI.
                Application.OpenURL("market://details?id=com.GalbeLio.NinjaRun");
            }
            GUI.color = Color.white;

            // Leaderboard and achievement entries appear only for a signed-in user. Otherwise a
            // Sign In entry takes the left slot and asks init to log in.
            if (Social.localUser.authenticated) {
                r = new Rect(sW / 16 * 0.5f, sH / 8 * 4.25f, sW / 16 * 4, sH / 8 * 1);
                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.1f);
                GUI.color = Color.black;
                GUI.Label(r, "leaderboards", customLabel);
                if (!debug)
                    GUI.color = new Color(0, 0, 0, 0);

                if (GUI.Button(r, "")) {
                	Social.ShowLeaderboardUI();
                }
                GUI.color = Color.white;


                r = new Rect(sW / 16 * 12, sH / 8 * 4.25f, sW / 16 * 4, sH / 8 * 1);
                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.1f);
                GUI.color = Color.black;
                GUI.Label(r, "achievements", customLabel);
                if (!debug)
                    GUI.color = new Color(0, 0, 0, 0);

                if (GUI.Button(r, "")) {
                    Social.ShowAchievementsUI();
                }
                GUI.color = Color.white;
            } else {
                r = new Rect(sW / 16 * 0.5f, sH / 8 * 4.25f, sW / 16 * 4, sH / 8 * 1);
                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.1f);
                GUI.color = Color.black;
                GUI.Label(r, "Sign In", customLabel);
                if (!debug)
                    GUI.color = new Color(0, 0, 0, 0);

                if (GUI.Button(r, "")) {
                    ini.TryLogin();
                }
                GUI.color = Color.white;
            }

            r = new Rect(sW / 16 * 1, sH / 8 * (6), sW / 16 * 4, sH / 8 * 1.5f);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.15f);
            GUI.color = Color.black;
            GUI.Label(r, "Dojo", customLabel);
            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            if (GUI.Button(r, ""))
            {
                menuBGPos = 10;
                dojo = true;
            }
            GUI.color = Color.white;

            r = new Rect(sW / 16 * 11.5f, sH / 8 * (6), sW / 16 * 4, sH / 8 * 1.5f);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.12f);
            GUI.color = Color.black;
            GUI.Label(r, "Options", customLabel);
            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            // Options is the only main-panel entry that slides left, to -10.
            if (GUI.Button(r, ""))
            {
                menuBGPos = -10;
            }
            GUI.color = Color.white;

        }

        // x > 6 is reached while heading to +10, so the dojo or task panel appears before the
        // slide finishes.
        if (menuBG.transform.position.x > 6)
        {
            if (dojo)
            {
                GUI.color = Color.white;
                // Draws only the left third of each icon texture, using UV coordinates.
                GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * (15), sH / 8 * (1), sW / 16 * 1, sH / 8 * 1), txGold, new Rect(0, 0, 0.333f, 1));
                GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * (15), sH / 8 * (2), sW / 16 * 1, sH / 8 * 1), txGem, new Rect(0, 0, 0.333f, 1));

                customLabel.alignment = TextAnchor.MiddleRight;
                customLabel.fontSize = (int)(sH * 0.075f);
                GUI.color = Color.black;
                r = new Rect(sW / 16 * 12, sH / 8 * (1), sW / 16 * 3, sH / 8 * 1);
                GUI.Label(r, "Gold: " + ini.golds.ToString() + " x", customLabel);
                r = new Rect(sW / 16 * 12, sH / 8 * (2), sW / 16 * 3, sH / 8 * 1);
                GUI.Label(r, "Gem: " + ini.gems.ToString() + " x", customLabel);

                customLabel.alignment = TextAnchor.MiddleLeft;

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 1, sH / 8 * (1), sW / 16 * 4, sH / 8 * 1);
                GUI.Label(r, "Buy 100 gold", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    // Any exception from the Soomla purchase call is caught and dropped here. On
                    // the path shown, the balance changes through onMarketPurchase once the
                    // purchase event arrives.
                    try {
                        StoreInventory.BuyItem("gold_pack_100");
                    } catch {
                    }
                }

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 1, sH / 8 * (2), sW / 16 * 4, sH / 8 * 1);
                GUI.Label(r, "Buy 10 gem", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    try {
                        StoreInventory.BuyItem("gem_pack_10");
                    } catch {
                    }
                }

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 6, sH / 8 * (2), sW / 16 * 4, sH / 8 * 1);
                GUI.Label(r, "Buy 50 gem", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    try {
                        StoreInventory.BuyItem("gem_pack_50");
                    } catch {
                    }
                }

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 1, sH / 8 * (3), sW / 16 * 4, sH / 8 * 1);
                GUI.Label(r, "Buy 250 gem", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    try {
                        StoreInventory.BuyItem("gem_pack_250");
                    } catch {
                    }
                }

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 6, sH / 8 * (3), sW / 16 * 4, sH / 8 * 1);
                GUI.Label(r, "Buy 1000 gem", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    try {
                        StoreInventory.BuyItem("gem_pack_1000");
                    } catch {
                    }
                }

                GUI.color = Color.black;
                r = new Rect(sW / 16 * 1, sH / 8 * (4), sW / 16 * 8, sH / 8 * 1);
                // Three states: owned (any value above 0) shows a plain notice; 100 or more gems
                // offers the upgrade; otherwise a half-transparent label shows with no button.
                if (ini.doubleJumpEnabled > 0) {
                    GUI.Label(r, "DOUBLE JUMP Activated", customLabel);
                } else if (ini.gems > 99) {
                    GUI.Label(r, "Buy DOUBLE JUMP (100 gem)", customLabel);
                    GUI.color = new Color(0, 0, 0, 0);
                    if (GUI.Button(r, ""))
                    {
                        // Spends the gems through init, then stores the flag under
                        // "doubleJumpEnabled" so it persists.
                        ini.AddGems(-100);
                        ini.doubleJumpEnabled = 1;
                        ini.Save("doubleJumpEnabled", ini.doubleJumpEnabled);
                    }
                } else {
                    GUI.color = new Color(0, 0, 0, .5f);
                    GUI.Label(r, "Achieve DOUBLE JUMP (100 gem)", customLabel);
                    GUI.color = new Color(0, 0, 0, 0);
                }

                r = new Rect(sW / 16 * 1, sH / 8 * (5), sW / 16 * 8, sH / 8 * 1);
                GUI.color = Color.black;
                // The buy entry appears only for a browsed belt not yet owned. beltOwn uses 1 for
                // owned. golds > 999 means at least 1000 are needed to get an active button.
                if (ini.beltOwn[belt] < 1)
                {
                    if (ini.golds > 999)
                    {
                        GUI.color = Color.black;
                        GUI.Label(r, "Buy Belt (1000 gold)", customLabel);
                        GUI.color = new Color(0, 0, 0, 0);
                        if (GUI.Button(r, ""))
                        {
                            ini.AddGolds(-1000);
                            ini.beltOwn[belt] = 1;
                            // The save key is "beltOwn" plus the index, for example "beltOwn3" for
                            // belt 3.
                            ini.Save("beltOwn" + belt, ini.beltOwn[belt]);
                        }
                    }
                    else
                    {
                        GUI.color = new Color(0, 0, 0, .5f);
                        GUI.Label(r, "Buy Belt (1000 gold)", customLabel);
                    }
                }

                GUI.color = new Color(1, 1, 1, 1);
                r = new Rect(sW / 16 * (7), sH / 8 * 5.5f, sW / 16 * 2.25f, sH / 8 * 2);
                GUI.Box(r, "");
                
                // Tints the shared belt texture by index. Indices 1 to 6 have their own colours,
                // and 0 or any other value draws black.
                switch (belt)
                {
                    case 1:
                        GUI.color = Color.white;
                        break;
                    case 2:
                        GUI.color = Color.yellow;
                        break;
                    case 3:
                        GUI.color = Color.red;
                        break;
                    case 4:
                        GUI.color = Color.blue;
                        break;
                    case 5:
                        GUI.color = Color.green;
                        break;
                    case 6:
                        GUI.color = Color.magenta;
                        break;
                    default:
                        GUI.color = Color.black;
                        break;
                }
                GUI.DrawTexture(r, txBelt, ScaleMode.StretchToFill);
                customLabel.alignment = TextAnchor.MiddleCenter;
                r = new Rect(sW / 16 * 5, sH / 8 * (6.5f), sW / 16 * 2.25f, sH / 8 * 1);
                GUI.color = Color.black;
                GUI.Label(r, "Prev", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    belt -= 1;
                    if (belt < 0)
                    {
                        // Wraps below zero to the last belt. With beltCount = 7, Prev on 0 gives
                        // 6, and Next on 6 below gives 0.
                        belt = ini.beltCount - 1;
                    }
                }
                r = new Rect(sW / 16 * 9, sH / 8 * (6.5f), sW / 16 * 2.25f, sH / 8 * 1);
                GUI.color = Color.black;
                GUI.Label(r, "Next", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    belt += 1;
                    if (belt > ini.beltCount - 1)
                    {
                        belt = 0;
                    }
                }

                r = new Rect(sW / 16 * 11.5f, sH / 8 * (6), sW / 16 * 4, sH / 8 * 1.5f);
                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.15f);
                GUI.color = Color.black;
                GUI.Label(r, "Back", customLabel);
                if (!debug)
                    GUI.color = new Color(0, 0, 0, 0);

                if (GUI.Button(r, ""))
                {
                    // Commits the browsed belt only if it is owned, so leaving on an unowned belt
                    // keeps the previous saved choice. menuBGPos returns to 0 either way.
                    if (ini.beltOwn[belt] == 1) {
                        ini.belt = belt;
                        ini.Save("belt", ini.belt);
                    }
                    menuBGPos = 0;
                }
                GUI.color = Color.white;
            }
            else
            {
                GUI.color = Color.white;
                GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * (15), sH / 8 * (2), sW / 16 * 1, sH / 8 * 1), txGem, new Rect(0, 0, 0.333f, 1));

                customLabel.alignment = TextAnchor.MiddleRight;
                customLabel.fontSize = (int)(sH * 0.075f);
                GUI.color = Color.black;
                r = new Rect(sW / 16 * 12, sH / 8 * (2), sW / 16 * 3, sH / 8 * 1);
                GUI.Label(r, "Gem: " + ini.gems.ToString() + " x", customLabel);

                // lineCount stacks visible task lines from grid row 3 down. taskComplete starts
                // true and is cleared by any unmet task, so with no active tasks the reward is
                // offered at once.
                int lineCount = 0;
                bool taskComplete = true;
                string s = "";


                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.15f);
                r = new Rect(sW / 16 * 4, sH / 8 * 0.75f, sW / 16 * 8, sH / 8 * 2);
                GUI.color = Color.black;
                GUI.Label(r, "Daily Tasks", customLabel);

                customLabel.fontSize = (int)(sH * 0.1f);
                // Each dailyTask entry is a target, and index i picks the counter it checks.
                // Entries of 0 or less are inactive and skipped. Indices 1 to 6 map to spirits
                // killed, deaths by spirits, falls, gold, gems and resurrections. Index 0 and any
                // index beyond 6 fall to the default, the score.
                for (int i=0; i<ini.dailyTask.Length; i++) {
                    if (ini.dailyTask[i] > 0) {
                        r = new Rect(sW / 16 * 4, sH/8 * (3+lineCount), sW / 16 * 8, sH / 8 * 1);
                        switch (i) {
                            case 1 :
                                s = "Kill " + ini.dailyTask[i] + " spirits (" + ini.dailySpiritsKilled + ")";
                                break;
                            case 2 : 
                                s = "Die by " + ini.dailyTask[i] + " spirits (" + ini.dailyKilledBySpirits + ")";
                                break;
                            case 3 :
                                s = "Fall " + ini.dailyTask[i] + " times (" + ini.dailyFall + ")";
                                break;
                            case 4 :
                                s = "Collect " + ini.dailyTask[i] + " gold (" + ini.dailyGoldCollected + ")";
                                break;
                            case 5 : 
                                s = "Collect " + ini.dailyTask[i] + " gems (" + ini.dailyGemCollected + ")";
                                break;
                            case 6 :
                                s = "Resurrect " + ini.dailyTask[i] + " times (" + ini.dailyResurrections + ")";
                                break;
                            default : 
                                s = "Reach " + ini.dailyTask[i] + " score (" + ini.dailyScore + ")";
                                break;
                        }

                        // The label reads target then current progress, for example "Fall 3 times
                        // (1)".
                        GUI.Label(r, s, customLabel);
                        lineCount += 1;

                        // The second switch repeats the index mapping, comparing each counter with
                        // its target. A met task gets a row of dashes drawn over its text, and an
                        // unmet one blocks the reward.
                        switch(i) {
                            case 1 :
                                if (ini.dailySpiritsKilled >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            case 2 : 
                                if (ini.dailyKilledBySpirits >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            case 3 :
                                if (ini.dailyFall >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            case 4 :
                                if (ini.dailyGoldCollected >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            case 5 : 
                                if (ini.dailyGemCollected >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            case 6 :
                                if (ini.dailyResurrections >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                            default : 
                                if (ini.dailyScore >= ini.dailyTask[i]) {
                                    GUI.Label(r, "-----------------", customLabel);
                                } else {
                                    taskComplete = false;
                                }
                                break;
                        }
                    }
                }

                r = new Rect(sW / 16 * 4, sH / 8 * 6.5f, sW / 16 * 8, sH / 8 * 1);
                if (taskComplete) {
                    // dailyTaskDone 0 means the reward is unclaimed. Claiming gives 5 gems and
                    // saves the flag as 1, after which the panel shows the come-back message.
                    if (ini.dailyTaskDone == 0) {
                        GUI.color = new Color(0, 0, 0, 1);
                        GUI.Label(r, "Get Reward (5 Gems)", customLabel);
                        GUI.color = new Color(0, 0, 0, 0);
                        if (GUI.Button(r, ""))
                        {
                            ini.AddGems(5);
                            ini.dailyTaskDone = 1;
                            ini.Save("dailyTaskDone", ini.dailyTaskDone);
                        }
                    } else {
                        GUI.color = new Color(0, 0, 0, .5f);
                        GUI.Label(r, "Come back tomorrow", customLabel);
                    }
                } else {
                    GUI.color = new Color(0, 0, 0, .5f);
                    GUI.Label(r, "Get Reward (5 Gems)", customLabel);
                }

                r = new Rect(sW / 16 * 11.5f, sH / 8 * (6), sW / 16 * 4, sH / 8 * 1.5f);
                customLabel.alignment = TextAnchor.MiddleCenter;
                customLabel.fontSize = (int)(sH * 0.15f);
                GUI.color = Color.black;
                GUI.Label(r, "Back", customLabel);
                if (!debug)
                    GUI.color = new Color(0, 0, 0, 0);

                if (GUI.Button(r, ""))
                {
                    // Back from the task panel also commits the browsed belt if it is owned, the
                    // same as the dojo's Back.
                    if (ini.beltOwn[belt] == 1) {
                        ini.belt = belt;
                        ini.Save("belt", ini.belt);
                    }
                    menuBGPos = 0;
                }
                GUI.color = Color.white;
            }
        }

        // The options panel appears once x passes -6 on the way to -10.
        if (menuBG.transform.position.x < -6)
        {
            GUI.color = Color.black;
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            r = new Rect(sW / 16 * 4, sH / 8 * (2), sW / 16 * 8, sH / 8 * 1);
            // Sound is a toggle between 0 and 100. Each press saves the new state and applies it
            // to AudioListener.volume straight away.
            if (ini.soundState == 0)
            {
                GUI.Label(r, "Turn Sound ON", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    ini.soundState = 100;
                    ini.Save("soundState", ini.soundState);
                    AudioListener.volume = ini.soundState / 100f;
                }
            }
            else
            {
                GUI.Label(r, "Turn Sound OFF", customLabel);
                GUI.color = new Color(0, 0, 0, 0);
                if (GUI.Button(r, ""))
                {
                    ini.soundState = 0;
                    ini.Save("soundState", ini.soundState);
                    AudioListener.volume = ini.soundState / 100f;
                }
            }

            GUI.color = Color.black;
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            r = new Rect(sW / 16 * 4, sH / 8 * (3.5f), sW / 16 * 8, sH / 8 * 1);
            GUI.Label(r, "Follow on facebook", customLabel);
            GUI.color = new Color(0, 0, 0, 0);
            if (GUI.Button(r, ""))
            {
                // Opens the game's social page in the browser.
                Application.OpenURL("https://www.facebook.com/example.game.page/");
            }

            GUI.color = Color.black;
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            r = new Rect(sW / 16 * 4, sH / 8 * (5), sW / 16 * 8, sH / 8 * 1);
            GUI.Label(r, "More Games", customLabel);
            
            GUI.color = new Color(0, 0, 0, 0);
            if (GUI.Button(r, ""))
            {
                // The int overload of Random.Range excludes the upper bound, giving 0 to 8. Cases
                // 1 to 8 each open one store listing, and 0 goes to the default listing, so each
                // of the nine has a 1-in-9 chance.
                int x = UnityEngine.Random.Range(0, 9);
                switch(x) {
                    case 1:
                        Application.OpenURL("market://details?id=com.NorbeVia.PolePositionCarRacing");
                        break;
                    case 2:
                        Application.OpenURL("market://details?id=com.GalbeLio.Mancala");
                        break;
                    case 3:
                        Application.OpenURL("market://details?id=com.GalbeLio.HotTuningNights");
                        break;
                    case 4:
                        Application.OpenURL("market://details?id=com.GalbeLio.MountEverest");
                        break;
                    case 5:
                        Application.OpenURL("market://details?id=com.GalbeLio.DungeonSurvivor");
                        break;
                    case 6:
                        Application.OpenURL("market://details?id=com.GalbeLio.PixelParkour");
                        break;
                    case 7:
                        Application.OpenURL("market://details?id=com.GalbeLio.ClashOfKnights");
                        break;
                    case 8:
                        Application.OpenURL("market://details?id=com.GalbeLio.AlienInvasion");
                        break;
                    default :
                        Application.OpenURL("market://details?id=com.GalbeLio.HighwayOutrun");
                        break;
                }
            
            }

            GUI.color = Color.black;
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            r = new Rect(sW / 16 * 6, sH / 8 * (6.5f), sW / 16 * 4, sH / 8 * 1);
            GUI.Label(r, "Sign out", customLabel);
            GUI.color = new Color(0, 0, 0, 0);
            if (GUI.Button(r, ""))
            {
                // Signs out only a signed-in user. This assumes Social.Active is the Google Play
                // Games platform, or the cast throws.
                if(Social.localUser.authenticated) {
                    ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
                }
            }

            r = new Rect(sW / 16 * 1, sH / 8 * (6), sW / 16 * 4, sH / 8 * 1.5f);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.15f);
            GUI.color = Color.black;
            GUI.Label(r, "Back", customLabel);
            if (!debug)
                GUI.color = new Color(0, 0, 0, 0);

            if (GUI.Button(r, ""))
            {
                menuBGPos = 0;
            }
            GUI.color = Color.white;
        }
        // Re-enables GUI before the overlays so the fade drawing is not affected by the earlier
        // disable.
        GUI.enabled = true;

        if (fadeIn)
        {
            // The black overlay's alpha falls from 1 to 0 over one second after fadeTime. For
            // example, at 0.25 s the alpha is 0.75. After that the flag clears and the block stops
            // drawing.
            if (fadeTime + 1.0f > Time.timeSinceLevelLoad)
            {
                GUI.color = new Color(0, 0, 0, 1 - (Time.timeSinceLevelLoad - fadeTime));
                GUI.DrawTexture(new Rect(0, 0, sW, sH), white, ScaleMode.StretchToFill);
                GUI.color = new Color(1, 1, 1, 1);
            }
            else
            {
                fadeIn = false;
            }
        }
        if (fadeOut)
        {
            // The alpha rises with elapsed time. For example, 0.5 s after Play it is 0.5, and at 1
            // s or more it is fully black.
            GUI.color = new Color(0, 0, 0, Time.timeSinceLevelLoad - fadeTime);
            GUI.DrawTexture(new Rect(0, 0, sW, sH), white, ScaleMode.StretchToFill);
            if (fadeTime + 1.0f <= Time.timeSinceLevelLoad)
            {
                // Once a full second has passed, each later GUI call requests the Ingame scene
                // until the scene changes.
                Application.LoadLevel("Ingame");
            }
        }
        // Resets the tint so nothing drawn afterwards by the GUI inherits the overlay colour.
        GUI.color = new Color(1, 1, 1, 1);
        
    }
}
