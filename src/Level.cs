/*
 * Exposes the game scene's shared objects through static accessors that read one instance, which
 * Start sets. Start then raises the static Load event so subscribers can reset per-level state. It
 * creates a PvEManager, routes its game over to the game-over panel and starts the game. Static
 * helpers also convert the mouse position to world space and reload scenes.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using AppodealAds.Unity.Api;


public class Level : MonoBehaviour
{
    public AbilityManager abmanager;
    public Dock dock;
    public Marker marker;
    public Field fieldPrefab;
    public AbilityFactory abilityFactory;
    private IGameManager _gmanager;
    public static int currLevel;
    public TilesData tilesData;
    /// <summary>
    /// The event is static, so its handlers stay subscribed across scene reloads and fire again on
    /// each level's Start.
    /// </summary>
    public static event Action Load;

    public static GameType Type { get; set; }

    void Awake()
    {
        // The same ad type is passed to both show and hide, so the placement shown here is the one
        // hidden on pause.
        Appodeal.show(InGameController.BannerAdType);
    }


    /// <summary>
    /// Every static accessor dereferences Instance, which is null until this level's Start has run.
    /// </summary>
    public static TilesData TilesData
    {
        get { return Instance.tilesData; }
    }

    public static AbilityFactory AbilityFactory
    {
        get { return Instance.abilityFactory; }
    }

    public static Field FieldPrefab
    {
        get { return Instance.fieldPrefab; }
    }


    public static IDock Dock
    {
        get { return Instance.dock; }
    }

    public static Marker Marker
    {
        get { return Instance.marker; }
    }

    public static Vector3 MousePosition
    {
        get
        {
            // ScreenToWorldPoint reads z as the distance from the camera, so the point lands 10
            // units in front of it.
            Vector3 mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            mouse = Camera.main.ScreenToWorldPoint(mouse);
            return mouse;
        }
    }

    public static Vector3 MousePositionTwo
    {
        get
        {
            // Same conversion with the screen x shifted left by 7.5 pixels. The following variants
            // shift by 15, 25 and 35.
            Vector3 mouse = new Vector3(Input.mousePosition.x - 7.5f, Input.mousePosition.y, 10);
            mouse = Camera.main.ScreenToWorldPoint(mouse);
            return mouse;
        }
    }

    public static Vector3 MousePositionThree
    {
        get
        {
            Vector3 mouse = new Vector3(Input.mousePosition.x - 15, Input.mousePosition.y, 10);
            mouse = Camera.main.ScreenToWorldPoint(mouse);
            return mouse;
        }
    }


    public static Vector3 MousePositionFour
    {
        get
        {
            Vector3 mouse = new Vector3(Input.mousePosition.x - 25, Input.mousePosition.y, 10);
            mouse = Camera.main.ScreenToWorldPoint(mouse);
            return mouse;
        }
    }


    public static Vector3 MousePositionFive
    {
        get
        {
            Vector3 mouse = new Vector3(Input.mousePosition.x - 35, Input.mousePosition.y, 10);
            mouse = Camera.main.ScreenToWorldPoint(mouse);
            return mouse;
        }
    }

    public static PvEManager GameManager
    {
        get
        {
            // The as cast yields null if the manager is not a PvEManager.
            return Instance._gmanager as PvEManager;
        }
    }

    public static AbilityManager AbilityManager
    {
        get
        {
            return Instance.abmanager;
        }
    }

    void Start()
    {
        // Set before OnLoad so that Load handlers can already use the static accessors.
        Instance = this;

        OnLoad();

        InGameController.permissionCollider = true;
        _gmanager = new PvEManager();
        // Subscribed before StartGame, so a game over raised during start-up still reaches the
        // handler.
        _gmanager.GameOver += GameManager_GameOver;
        _gmanager.StartGame();
    }


    private void OnLoad()
    {
        if(Load != null)
            Load();
    }

    private void GameManager_GameOver(object sender, SeaEventArgs e)
    {
        PanelHolder.Set(Panels.GameOver);
    }

    public static void Exit()
    {
        SceneManager.LoadScene("MainScene");
    }

    public static void Restart()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void PauseBtn_Click()
    {
        // Ignored in game-over mode. Otherwise the current panel is stored in the pause panel's
        // LastPanel, and the collider permission flag is cleared.
        if(!InGameController.gameOverMode)
        {
            var lp = PanelHolder.Current;
            PanelHolder.Set(Panels.Pause);
            (PanelHolder.Current as PausePanel).LastPanel = lp;
            InGameController.permissionCollider = false;
            //	START Appodeal 
            Appodeal.hide(InGameController.BannerAdType);
            //	EBD Appodeal
        }
    }

    private static Level Instance { get; set; }
}
