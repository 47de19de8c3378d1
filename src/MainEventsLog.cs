/*
 * Runs one play session. It reads settings and stats from the init object, tints both trails by
 * belt level, spawns random platforms ahead of the player, and tracks the score from the camera's
 * x position. Other scripts call its public methods to report gold, gems, kills, falls and death,
 * which update session counters and the init object's lifetime and daily stats. Pause, game over
 * and a paid continue switch the ingame flags on both this script and the player script. OnGUI
 * draws the HUD and the pause and game-over panels, and runs the fade-in and the fade-out that
 * reloads the game or loads the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainEventsLog : MonoBehaviour {
	public bool debug = false;

	private init ini;

	public int SoulsCollected = 0;
	public NinjaMovementScript NinjaMovScript;
	public GameObject TouchControls;
	public CameraFollowTarget CameraFollowScript;
	
	public AudioSource AudioSource_Collectible;
	public AudioSource AudioSource_Death;

	#region VisualClass
	// VisualClass
	public bool ingame = false;
	public bool paused = false;
	public bool gameIsOver = false;

	public Texture2D white;
    public Texture2D txGold;
    public Texture2D txGem;
    /// <summary>
    /// Fade state for OnGUI. fadeTime is the level time a fade started, and fadeProcess picks the
    /// scene loaded when a fade-out ends: 1 reloads Ingame, 2 loads menu.
    /// </summary>
    private bool fadeOut = false;
	private bool fadeIn = false;
	private float fadeTime = 0f;
	private int fadeProcess = 1;

	/// <summary>
	/// Screen size is read once in Awake, so the GUI layout does not follow later resolution
	/// changes.
	/// </summary>
	private int sW;
	private int sH;
	private Rect r;

	public GUISkin gsk;
	public GUIStyle gst;
	private GUIStyle myStyle;
	public Font fn;
	public GUISkin mySkin;
	GUIStyle customButton, customLabel, customBox;


	private string GUIText_DoubleJump = "Activate Double Jump";
	private string GUIText_TouchControls = "Hide Touch Controls";
    private bool VisibleGUI = true;

    public int goldCollected = 0;
    public int gemCollected = 0;

    public GameObject trail1;
    public GameObject trail2;
    #endregion

    /// <summary>
    /// Platform instances in spawn order. Index i sits at x = i * 20, so Count also sets the next
    /// spawn position.
    /// </summary>
    public List<GameObject> level;

    /// <summary>
    /// Store purchase callback, subscribed in Awake; it only asks init to run UpdateSoomla.
    /// </summary>
    public void onMarketPurchase(Soomla.Store.PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
        ini.UpdateSoomla();
    }

    void Awake () {
        // Expects a scene object named init; the rest of Awake depends on it.
        ini = GameObject.Find("init").GetComponent<init>();
        Soomla.Store.StoreEvents.OnMarketPurchase += onMarketPurchase;

        Color beltColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);

        // Belt values 1 to 6 map to colors; anything else, including 0, gives black.
        switch (ini.belt)
        {
            case 1:
                beltColor = Color.white;
                break;
            case 2:
                beltColor = Color.yellow;
                break;
            case 3:
                beltColor = Color.red;
                break;
            case 4:
                beltColor = Color.blue;
                break;
            case 5:
                beltColor = Color.green;
                break;
            case 6:
                beltColor = Color.magenta;
                break;
            default:
                beltColor = Color.black;
                break;
        }

        trail1.renderer.material.SetColor("_TintColor", beltColor);
        trail2.renderer.material.SetColor("_TintColor", beltColor);

        // Score restarts at zero on each load; Update only ever raises it.
        ini.statScore = 0;
        sW = Screen.width;
        sH = Screen.height;

        fadeIn = true;
        ingame = true;
        // Both flags are set because the player script checks its own copy.
        NinjaMovScript.ingame = true;
        
        debug = true;

        if (ini.doubleJumpEnabled > 0) {
			NinjaMovScript.DoubleJump = true;
		}
	}

    /// <summary>
    /// Spawns one random platform prefab at the next 20-unit slot. Each roll is made once per
    /// platform, so either all enemy markers on it spawn or none do, and the same holds for gold
    /// and for gem. Random.Range(0, 100) gives 0 to 99, so &gt; 50 passes 49% of the time, &gt; 25
    /// passes 74%, and &gt; 80 passes 19%.
    /// </summary>
    void GeneratePlatform() {
        bool GenerateEnemy = false;
        bool GenerateGold = false;
        bool GenerateGem = false;

        if (Random.Range(0, 100) > 50) {
            GenerateEnemy = true;
        }

        if (Random.Range(0, 100) > 25) {
            GenerateGold = true;
        }

        if (Random.Range(0, 100) > 80) {
            GenerateGem = true;
        }

        level.Add (Instantiate(ini.platforms[Random.Range(0, ini.platforms.Count)], new Vector3(level.Count * 20, 0, 0), Quaternion.identity) as GameObject);

        // Markers named enemy, gold and gem are hidden and, if their roll passed, replaced by a
        // prefab at the same position. The spawned objects are neither added to level nor parented
        // to the platform.
        foreach (Transform child in level[level.Count - 1].transform) {
            if (child.name == "enemy")
            {
                child.gameObject.SetActive(false);

                if (GenerateEnemy) {
                    Instantiate(ini.FlyingEnemy_A, child.transform.position, Quaternion.identity);
                }
            }

            if (child.name == "gold") {
                child.gameObject.SetActive(false);
                if (GenerateGold) {
                    Instantiate(ini.Collectible_blue, child.transform.position, Quaternion.identity);
                }
            }

            if (child.name == "gem") {
                child.gameObject.SetActive(false);

                if (GenerateGem) {
                    Instantiate(ini.Collectible_red, child.transform.position, Quaternion.identity);
                }
            }
            }
        }

    void Start () {
        // Start builds the list and the first platform at x = 0; Update adds the rest.
        level = new List<GameObject>();

        GeneratePlatform();
    }
	
	// Update is called once per frame
	void Update () {
        // In play, the phone's back key pauses.
        if (ingame && Input.GetKeyDown("escape")) {
            Pause();
        }

        // Keeps platforms ahead of the player, at most one per frame. With one platform and the
        // player at x = 0, 0 > -1 spawns a second. At x = 5, 0.25 > 0 spawns a third. At x = 25,
        // 1.25 > 1 spawns a fourth.
        if (NinjaMovScript.gameObject.transform.position.x / 20 > (level.Count - 2))
        {
            GeneratePlatform();
        }

        // Score is camera x / 8, truncated to an int, and never falls; for example, a camera at x
        // = 83 gives 10.
        if ((Camera.main.transform.position.x / 8) > ini.statScore)
        {
            ini.statScore = (int)(Camera.main.transform.position.x / 8);
        }
    }

	/// <summary>
	/// Saves before freezing. Making the player kinematic stops physics from moving it while
	/// paused.
	/// </summary>
	public void Pause () {
        ini.SaveAll();

		paused = true;
		ingame = false;
		NinjaMovScript.ingame = false;
		NinjaMovScript.gameObject.rigidbody2D.isKinematic = true;
	}

	public void UnPause () {
		paused = false;
		ingame = true;
		NinjaMovScript.ingame = true;
		NinjaMovScript.gameObject.rigidbody2D.isKinematic = false;
	}

	/// <summary>
	/// Each pickup raises the session count shown at game over, plus the init object's lifetime and
	/// daily stats and its balance.
	/// </summary>
	public void PlayerCollectedGold() {
		AudioSource_Collectible.Play ();

        goldCollected++;
        ini.statGoldCollected++;
        ini.dailyGoldCollected++;
        ini.AddGolds(1);
    }

	public void PlayerCollectedGem() {
		AudioSource_Collectible.Play ();

        gemCollected++;
        ini.statGemCollected++;
        ini.dailyGemCollected++;
        ini.AddGems(1);
    }

    public void Kill() {
        ini.statSpiritsKilled++;
        ini.dailySpiritsKilled++;
    }

    public void KilledBySpirit() {
        ini.statKilledBySpirits++;
        ini.dailyKilledBySpirits++;
    }

    public void Fall() {
        ini.statFall++;
        ini.dailyFall++;
    }

    public void Resurrection()
    {
        ini.statResurrections++;
        ini.dailyResurrections++;
    }

    /// <summary>
    /// Unlike Pause, this leaves the rigidbody non-kinematic. gameIsOver keeps the game-over panel
    /// up until a restart, a menu press or a paid continue.
    /// </summary>
    public void PlayerDied() {

        ini.SaveAll();

        ini.CheckSendables();

        gameIsOver = true;
		
		ingame = false;
		NinjaMovScript.ingame = false;

		CameraFollowScript.PlayerDied ();

		AudioSource_Death.Play ();

		Debug.Log("Player died");
	}

	/// <summary>
	/// Styles are rebuilt on every OnGUI call, so settings changed below last only for that call.
	/// Font sizes are fractions of screen height, and positions use a grid of sixteenths of the
	/// width and eighths of the height.
	/// </summary>
	void OnGUI () {
		customBox = new GUIStyle("box");
		customButton = new GUIStyle("button");
		customLabel = new GUIStyle("label");

		customLabel.font = fn;
		customLabel.fontSize = (int)(sH * 0.07f);
		customLabel.alignment = TextAnchor.UpperLeft;

		customButton.font = fn;
		customButton.fontSize = (int)(sH * 0.05f);
		customButton.alignment = TextAnchor.MiddleCenter;

        if (ingame) {
            // The HUD shows the score centered at the top, with the gold and gem balances at the
            // right beside their icons.
            r = new Rect((sW / 16 * 4), sH / 8 * 0.5f, sW / 16 * 8, sH / 8 * 2);
            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.15f);
            GUI.color = Color.red;
            GUI.Label(r, ini.statScore.ToString(), customLabel);

            customLabel.alignment = TextAnchor.MiddleRight;
            customLabel.fontSize = (int)(sH * 0.075f);
            GUI.color = Color.red;
            r = new Rect(sW / 16 * 12, sH / 8 * 0.7f, sW / 16 * 3, sH / 8 * 1);
            GUI.Label(r, ini.golds.ToString() + "  x   ", customLabel);
            r = new Rect(sW / 16 * 12, sH / 8 * 1.45f, sW / 16 * 3, sH / 8 * 1);
            GUI.Label(r, ini.gems.ToString() + "  x   ", customLabel);
            GUI.color = Color.white;
            // The texture coordinates take only the left third of each icon texture.
            GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * 15, sH / 8 * 1, sW / 16 * 0.75f, sH / 8 * 0.75f), txGold, new Rect(0.0f, 0f, 0.333f, 1), true);
            GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * 15, sH / 8 * 1.75f, sW / 16 * 0.75f, sH / 8 * 0.75f), txGem, new Rect(0.0f, 0f, 0.333f, 1), true);
        }

		if (paused) {
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect((sW/16*5.75f), sH / 8 * 1.25f, (sW/16)*4.5f, (sH/8)*6.5f), white, ScaleMode.StretchToFill);
			
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect((sW/16*6), sH / 8*1.5f, (sW/16*4), sH / 8*6), white, ScaleMode.StretchToFill);

			r = new Rect((sW / 16 * 4), sH / 8 * 1.75f, (sW / 16 * 8), (sH / 8 * 1));
			customLabel.alignment = TextAnchor.MiddleCenter;
			customLabel.fontSize = (int)(sH * 0.1f);
			GUI.color = Color.black;
			GUI.Label(r, "Paused", customLabel);

			r = new Rect((sW/16*6), sH / 8*3.5f, (sW/16*4), sH / 8*1);
			GUI.color = Color.red;
			GUI.Label(r, "Menu", customLabel);
			// Each button is drawn fully transparent over its label, so the label is what shows
			// and the button only takes the click.
			GUI.color = new Color(0, 0, 0, 0);
			if (GUI.Button(r, string.Empty)) {
                ini.menuPressed++;
                // The menu press count is saved at once, before the fade starts.
                ini.Save("menuPressed", ini.menuPressed);

				fadeOut = true;
				fadeProcess = 2;
				// Starting a fade-out records the time. The scene load happens in the fade block
				// below once a second has passed.
				fadeTime = Time.timeSinceLevelLoad;
			}

			r = new Rect((sW/16*6), sH / 8*4.75f, (sW/16*4), sH / 8*1);
			GUI.color = Color.red;
			GUI.Label(r, "Restart", customLabel);
			GUI.color = new Color(0, 0, 0, 0);
			if (GUI.Button(r, string.Empty)) {
				fadeOut = true;
				fadeProcess = 1;
				fadeTime = Time.timeSinceLevelLoad;
			}
			
			r = new Rect((sW/16*6), sH / 8*6, (sW/16*4), sH / 8*1);
			GUI.color = Color.red;
			GUI.Label(r, "Continue", customLabel);
			
			GUI.color = new Color(0, 0, 0, 0);
			// Continue's click area is wider and taller than its label and reaches past the bottom
			// edge of the screen.
			r = new Rect((sW/16*4), sH / 8*6, (sW/16*8), sH / 8*3);
			if (GUI.Button(r, string.Empty)) {
				UnPause();
			}
		}
		
		if (gameIsOver)
		{
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect((sW/16*1.75f), sH / 8*0.75f, (sW/16)*12.5f, (sH/8)*7f), white, ScaleMode.StretchToFill);
			
			GUI.color = Color.white;
			GUI.DrawTexture(new Rect((sW/16*2), sH / 8*1f, (sW/16)*12, (sH/8)*6.5f), white, ScaleMode.StretchToFill);

			r = new Rect((sW / 16 * 4), sH / 8 * 1, (sW / 16 * 8), (sH / 8 * 1.5f));
			customLabel.alignment = TextAnchor.MiddleCenter;
			customLabel.fontSize = (int)(sH * 0.15f);
			GUI.color = Color.black;
			GUI.Label(r, "Game Over", customLabel);

			customLabel.fontSize = (int)(sH * 0.09f);
			r = new Rect((sW/16*3), (sH/8*2.5f), (sW/16*10), (sH/8*1));
			GUI.Label(r, "Total score: "+ini.statScore+"   (Highscore: "+ini.statHighscore+")", customLabel);
			
			r = new Rect((sW/16*2), (sH/8*3.75f), (sW/16*5), (sH/8*1));
            customLabel.alignment = TextAnchor.MiddleRight;
			GUI.Label(r, "Gold: +" + goldCollected.ToString() + " ("+ini.golds + ")", customLabel);
            customLabel.alignment = TextAnchor.MiddleLeft;
            r = new Rect((sW / 16 * 9), (sH / 8 * 3.75f), (sW / 16 * 5), (sH / 8 * 1));
            GUI.Label(r, "Gem: +" + gemCollected.ToString() + " (" + ini.gems + ")", customLabel);

            GUI.color = Color.white;
            GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * 7, sH / 8 * 3.75f, (sW / 16) * 1, (sH / 8) * 1), txGold, new Rect(0.0f, 0f, 0.333f, 1), true);
            GUI.DrawTextureWithTexCoords(new Rect(sW / 16 * 8, sH / 8 * 3.75f, (sW / 16) * 1, (sH / 8) * 1), txGem, new Rect(0.0f, 0f, 0.333f, 1), true);

            customLabel.alignment = TextAnchor.MiddleCenter;
            customLabel.fontSize = (int)(sH * 0.1f);
            r = new Rect((sW / 16 * 3), (sH / 8 * 5), (sW / 16 * 4), (sH / 8 * 1));
			GUI.color = Color.red;
			GUI.Label(r, "Menu", customLabel);

			GUI.color = new Color(0, 0, 0, 0);
			if (GUI.Button(r, string.Empty)) {
                ini.menuPressed++;
                ini.Save("menuPressed", ini.menuPressed);

                fadeOut = true;
				fadeProcess = 2;
				fadeTime = Time.timeSinceLevelLoad;
			}



			r = new Rect((sW/16*9), (sH/8*5), (sW/16*4), (sH/8*1));
			GUI.color = Color.red;
			GUI.Label(r, "Restart", customLabel);
			
			GUI.color = new Color(0, 0, 0, 0);
			if (GUI.Button(r, string.Empty)) {
				fadeOut = true;
				fadeProcess = 1;
				fadeTime = Time.timeSinceLevelLoad;
			}
			
			r = new Rect((sW/16*6), (sH/8*6.25f), (sW/16*4), (sH/8*1));
            // Continue costs one gem. With no gems, the label is drawn at quarter alpha and no
            // button is made.
            if (ini.gems > 0)
            {
                GUI.color = Color.red;
                GUI.Label(r, "Continue (1 gem)", customLabel);

                GUI.color = new Color(0, 0, 0, 0);
                r = new Rect((sW / 16 * 8), (sH / 8 * 6.25f), (sW / 16 * 2), (sH / 8 * 1));
                if (GUI.Button(r, string.Empty))
                {
                    // One gem is taken, the resurrection is counted, and the play flags are
                    // restored before the player script revives the ninja.
                    ini.AddGems(-1);

                    Resurrection();

                    gameIsOver = false;
                    ingame = true;
                    NinjaMovScript.ingame = true;
                    NinjaMovScript.NinjaResurrected();
                }
                GUI.color = Color.white;
            }
            else
            {
                GUI.color = new Color(1, 0, 0, 0.25f);
                GUI.Label(r, "Continue (1 gem)", customLabel);
                GUI.color = new Color(1, 1, 1, 0.25f);
            }
            // Drawn after either branch, so the gem icon takes the full or faded tint set above.
            GUI.DrawTextureWithTexCoords(new Rect((sW / 16 * 10), 6.25f * (sH / 8), (sW / 16) * 1, (sH / 8) * 1), txGem, new Rect(0.0f, 0f, 0.333f, 1), true);
        }
			
		// fadeTime is 0 at load, so the fade-in covers the first second, with alpha 1 - t falling
		// from 1 to 0.
		if (fadeIn) {
			if (fadeTime + 1 > Time.timeSinceLevelLoad) {
				GUI.color = new Color(0, 0, 0, 1 - (Time.timeSinceLevelLoad - fadeTime));
				GUI.DrawTexture(new Rect(0, 0, sW, sH), white, ScaleMode.StretchToFill);
				
				GUI.color = new Color(1, 1, 1, 1);
			} else {
				fadeIn = false;
			}
		}

		if (fadeOut) {
			// Alpha rises from 0 to 1 over one second; for example, half a second in, it is 0.5.
			GUI.color = new Color(0, 0, 0, Time.timeSinceLevelLoad - fadeTime);
			GUI.DrawTexture(new Rect(0, 0, sW, sH), white, ScaleMode.StretchToFill);
			
			// Once a full second has passed, the scene chosen by fadeProcess is loaded.
			if (fadeTime + 1 <= Time.timeSinceLevelLoad) {
				if (fadeProcess == 1) {
					Application.LoadLevel("Ingame");
				}
				if (fadeProcess == 2) {
					Application.LoadLevel("menu");
				}
			}
		}
	
		// Resets the tint so the colors set for the panels above do not carry over.
		GUI.color = new Color(1, 1, 1, 1);
	}
}
