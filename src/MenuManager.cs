using UnityEngine;
using System;

/// <summary>
/// Switches between menu and game panels. The game flag drives SetMenu, and returning to the menu
/// also shows an interstitial. Escape toggles the flag once a round has started. The score label
/// follows PointsChanged while enabled.
/// </summary>
public class MenuManager : MonoBehaviour {
    public static event Action ColorChanged;

    public static MenuManager I;
    
    public GUIStyle score;
    public GUIStyle main;
    public GUIStyle style;
    public Texture BG;

    public GameObject GamePan;
    public GameObject MenuPan;

    public UIInput Value;

    public bool gameStarted = false;

    /// <summary>
    /// Static, so every MenuManager shares one game state; it starts false, which means the menu is
    /// shown.
    /// </summary>
    private static bool _gm = false;
    public bool game
    {
        get 
        { 
            return _gm; 
        }
        set 
        {
            // Panels change only on a real transition, so setting the same value twice does not
            // repeat the interstitial.
            if (_gm != value)
            {
                SetMenu(value);
            }
            _gm = value;
        }
    }

    private static Color32 DarkBlue = new Color32(2, 48, 111, 255);

    private static string _snick = "empty";
    public static string stringToEdit
    {
        get
        {
            return _snick;
        }
        set
        {
            if (value != _snick)
            {
                _snick = value;
                GameManager.MyName = _snick;
            }
        }
    }  

    private GameObject food;  

    private void Awake()
    {
        I = this;
        // Shows the menu at startup, which also requests an interstitial.
        SetMenu(game);
    }

    string lbScore ="Score :";
    string lbSplit = "Split";
    string lbFeed = "Feed";

    private void OnEnable()
    {
        GameManager.PointsChanged += HandlePointsChanged;
        // Pulls the current score at once, so the label is correct before the next change.
        HandlePointsChanged(GameManager.Points);
    }

    void HandlePointsChanged(int scr)
    {
        this.lbScore = "Score : " + scr.ToString();
    }

    private void OnDisable()
    {
        GameManager.PointsChanged -= HandlePointsChanged;
    }

    public void SetMenu(bool game)
    {
        GamePan.SetActive(game);
        if (!game)
        {
            MAT.CallInterstitial();
        }
        MenuPan.SetActive(!game);
    }

    public void StartGame()
    {
        // Removes the previous round's player, if any, before a new one is spawned.
        if (PlayerBodyControl.I) PlayerBodyControl.I.DestroyPlayer();

        GameManager.StartGame();
        MAT.CallBanner();
        SetMenu(true);
        game = true;
        gameStarted = true;
    }

	public void ChangeColour()
	{
        // Flips between white and DarkBlue, then notifies ColorChanged listeners.
        if (PlaneController.White)
        {
            PlaneController.White = false;
            PlaneController.ThemeColour = DarkBlue;
        }
        else if (!PlaneController.White)
        {
            PlaneController.White = true;
            PlaneController.ThemeColour = Color.white;
        }

        if (ColorChanged != null)
            ColorChanged();
        
	}

    
    public void OnChange()
    {
        // Writes the backing field directly, bypassing the setter, so MyName catches up only when
        // GameManager.StartGame copies stringToEdit; empty input becomes "empty".
        if (Value.value == string.Empty)
        {
            _snick = "empty";
        }
        else
        {
            _snick = Value.value;
        }
    }
    public void Split()
    {
        GameManager.Player.Split();
    }
    public void Feed()
    {
        GameManager.Player.Shoot();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.W) && game)
        {
            GameManager.Player.Shoot();
        }
        if (Input.GetKeyDown(KeyCode.Space) && game)
        {
            GameManager.Player.Split();
        }

        // gameStarted keeps Escape inert on the first menu, before any round exists.
        if (Input.GetKeyDown(KeyCode.Escape) && gameStarted)
        {
            if (game)
                game = false;
            else
                game = true;
        }
    }
}
