// The scenes, built in code as Unity would load them from its scene files: the objects that the
// scripts' public fields, child indexes and tags ask for, with each Button wired to the handler its
// name says. Art is blank.
using System;
using System.Collections.Generic;
using System.Linq;
using Crosspromo;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Side of one square cell in world units, shared by the cell collider and the ship colliders
    /// so ships line up with the grid.
    /// </summary>
    private const float CellSize = 0.75f;

    public static void Register()
    {
        // These names are what Engine.LoadScene looks up, so a scene given on the command line
        // must match one of them exactly.
        Engine.Register("SplashScene", SplashScene);
        Engine.Register("MainScene", MainScene);
        Engine.Register("GameScene", GameScene);
        Engine.Register("MapEditor", MapEditorScene);
    }

    #region Helpers
    /// <summary>
    /// SetParent with false keeps local coordinates rather than world ones, and a null parent
    /// leaves the object at the scene root; an object made inactive here stays hidden, along with
    /// its children, until a script activates it.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The sprite carries the object's name only, since art is blank; Show prints images by object
    /// name, not by sprite.
    /// </summary>
    private static Image Picture(string name, GameObject parent, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.sprite = new Sprite { name = name };
        return image;
    }

    /// <summary>A button with an image and a label child named after it.</summary>
    private static Button Btn(string name, GameObject parent, Action onClick, bool active = true)
    {
        GameObject go = Obj(name, parent, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Label(name + "Label", go);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    private static Text LabelOf(Button button)
    {
        // Holds only while nothing is inserted ahead of the label; pictures added later to a
        // button, such as SoundOff, become child 1 and after.
        return button.transform.GetChild(0).GetComponent<Text>();
    }

    private static T Panel<T>(string name, Panels type, GameObject parent) where T : Panel
    {
        // Every panel starts inactive, and its Type is what Show prints for the current panel.
        T panel = Add<T>(name, parent, false);
        panel.Type = type;
        return panel;
    }

    private static AudioSource Sound(string name, GameObject parent)
    {
        return Add<AudioSource>(name, parent);
    }
    #endregion

    public static void SplashScene()
    {
        // Both logos start inactive, so neither shows until the splash script turns one on.
        SplashScene splash = Add<SplashScene>("Splash");
        splash.engLogo = Picture("EngLogo", splash.gameObject, false).gameObject;
        splash.ruLogo = Picture("RuLogo", splash.gameObject, false).gameObject;
    }

    public static void MainScene()
    {
        GameObject canvas = Obj("Canvas");
        Add<PrecacheManager>("Precache");
        Add<ButtonController>("BackButton");
        PanelHolder holder = Add<PanelHolder>("Panels", canvas);
        RateGamePlusLocalisation rate = Add<RateGamePlusLocalisation>("RateGame", canvas);
        MenuSceneLocalisation labels = Add<MenuSceneLocalisation>("MenuLabels", canvas);

        MainMenuPanel menu = Panel<MainMenuPanel>("MainMenu", Panels.MainMenu, holder.gameObject);
        // The menu handler runs before rate.startScript, in that order, for both the fast game and
        // the campaign buttons.
        labels.FGame = LabelOf(Btn("FastGame", menu.gameObject, () => { menu.FastGameButton_Click(); rate.startScript(); }));
        labels.CGame = LabelOf(Btn("Campaign", menu.gameObject, () => { menu.CampaginButton_Click(); rate.startScript(); }));
        Btn("Settings", menu.gameObject, menu.SettingsButton_Click);
        labels.QLeaveGame = LabelOf(Btn("Exit", menu.gameObject, menu.ExitGameButton_Click));

        GameModeSelectionPanel modes = Panel<GameModeSelectionPanel>("GameModes", Panels.GameModeChoosing, holder.gameObject);
        modes.blackNWhite = new Shader { name = "BlackAndWhite" };
        modes.buttonBackground = new List<Image>();
        modes.buttonText = new List<Text>();
        foreach (string difficulty in new[] { "Easy", "Normal", "Hard" })
        {
            // The listener is added after creation because it needs this button's own Image, which
            // is declared inside the loop so each lambda keeps its own.
            Button button = Btn(difficulty, modes.gameObject, null);
            Image background = button.GetComponent<Image>();
            button.onClick.AddListener(() => modes.DifficultyButton_Click(background));
            modes.buttonBackground.Add(background);
            modes.buttonText.Add(LabelOf(button));
        }
        // The two lists were filled in Easy, Normal, Hard order, so indexes 0, 1 and 2 map to
        // those labels.
        labels.Ez = modes.buttonText[0];
        labels.Norm = modes.buttonText[1];
        labels.Hard = modes.buttonText[2];
        labels.ClGame = LabelOf(Btn("Classic", modes.gameObject, modes.ClassicButton_Click));
        labels.AGame = LabelOf(Btn("Advanced", modes.gameObject, modes.AdvancedButton_Click));
        Btn("Back", modes.gameObject, holder.ShowPrevious);

        MissionPanel missions = Panel<MissionPanel>("Missions", Panels.MissionChoosing, holder.gameObject);
        missions.Clocks = Picture("Clocks", missions.gameObject, false).gameObject;
        // One button per entry of PrecacheManager.levelPassedPrefs, numbered from 1; with three
        // entries they are Mission1 to Mission3.
        for (int n = 1; n <= PrecacheManager.levelPassedPrefs.Length; n++)
            MissionButton(missions, n);
        Btn("Back", missions.gameObject, holder.ShowPrevious);

        SettingsPanel settings = Panel<SettingsPanel>("Settings", Panels.MenuSettings, holder.gameObject);
        SettingsBtn toggles = settings.gameObject.AddComponent<SettingsBtn>();
        // The inactive SoundOff picture sits inside the Sound button, so it appears in that
        // button's bracketed list in show output only once SettingsBtn activates it; VibroOff
        // works the same way.
        toggles.sound = Picture("SoundOff", Btn("Sound", settings.gameObject, toggles.soundBtn).gameObject, false).gameObject;
        toggles.vibro = Picture("VibroOff", Btn("Vibro", settings.gameObject, toggles.vibroBtn).gameObject, false).gameObject;
        Btn("Quit", settings.gameObject, toggles.QuitBtnMethod);
        Btn("Back", settings.gameObject, holder.ShowPrevious);

        GameTypeSelectionPanel types = Panel<GameTypeSelectionPanel>("GameTypes", Panels.QPlaze, holder.gameObject);
        Btn("CampaignType", types.gameObject, types.CampaignButton_Click);
        Btn("ClassicType", types.gameObject, types.ClassicButton_Click);
        Btn("Back", types.gameObject, holder.ShowPrevious);

        WaitingPanel waiting = Panel<WaitingPanel>("Waiting", Panels.WaitingForOponent, holder.gameObject);
        Btn("Cancel", waiting.gameObject, waiting.CancelBtn_Click);

        // Six panels are held here; MainMenu is the one named to start with.
        holder.panels = new Panel[] { menu, modes, missions, settings, types, waiting };
        holder.onSceneStartPanel = Panels.MainMenu;

        rate.RateGamePanel = Obj("RatePanel", canvas, false);
        rate.rategamePlox = Label("RateQuestion", rate.RateGamePanel);
        // The same Text serves as both the localised Yes label and the rate panel's yes button
        // label; No is shared likewise.
        labels.Yes = rate.btnYes = LabelOf(Btn("RateYes", rate.RateGamePanel, rate.YesButton));
        labels.No = rate.btnNo = LabelOf(Btn("RateNo", rate.RateGamePanel, rate.NoButton));

        // CrosspromoStart calls GetComponent for the downloader, so it must sit on the same
        // GameObject.
        Add<PushCampaignsXMLDownloader>("Crosspromo").gameObject.AddComponent<CrosspromoStart>();
    }

    /// <summary>A mission's button: its number, the three cell backgrounds, then the stars.</summary>
    private static void MissionButton(MissionPanel missions, int n)
    {
        Button button = Btn("Mission" + n, missions.gameObject, null);
        // The click passes the button's GameObject, through which MissionPanel can reach the
        // children added below.
        button.onClick.AddListener(() => missions.Mission_Click(button.gameObject));
        LabelOf(button).text = n.ToString();
        // Child order matters to scripts reading by index: label 0, Filled 1, HalfFilled 2,
        // NotFilled 3, Stars 4; inside Stars each small star holds On then Off, and BigStar comes
        // after them.
        Picture("Filled", button.gameObject, false);
        Picture("HalfFilled", button.gameObject, false);
        Picture("NotFilled", button.gameObject, false);
        GameObject stars = Obj("Stars", button.gameObject);
        foreach (string star in new[] { "LeftStar", "CenterStar", "RightStar" })
        {
            GameObject small = Obj(star, stars);
            Picture(star + "On", small, false);
            Picture(star + "Off", small, false);
        }
        Picture("BigStar", stars, false);
        // Added last, so every child it may look up already exists.
        button.gameObject.AddComponent<MissionStars>();
    }

    public static void GameScene()
    {
        GameObject canvas = Obj("Canvas");
        Add<MainThreadExecuter>("MainThread");

        ButtonClickedSound sounds = Add<ButtonClickedSound>("Sounds");
        sounds.shotSource = Sound("HitSound", sounds.gameObject);
        sounds.loseSource = Sound("LoseSound", sounds.gameObject);
        sounds.winSource = Sound("WinSound", sounds.gameObject);

        Level level = Add<Level>("Level");
        level.abilityFactory = level.gameObject.AddComponent<AbilityFactory>();
        level.fieldPrefab = FieldPrefab();
        level.tilesData = level.gameObject.AddComponent<TilesData>();
        level.tilesData.tiles = Tiles();
        level.marker = level.gameObject.AddComponent<Marker>();
        // One mark prefab per MarkType value, in the enum's declared order.
        level.marker.markTypes = Enum.GetValues(typeof(MarkType)).Cast<MarkType>().Select(MarkPrefab).ToList();
        level.dock = Add<Dock>("Dock");
        level.dock.transform.position = new Vector3(1.5f, 1.48f);
        // The Select index gives each ship its deck count: OneDeck gets 1 and FourDeck gets 4.
        level.dock.shipPrefabs = new[] { "OneDeck", "TwoDeck", "ThreeDeck", "FourDeck" }
            .Select((name, i) => ShipPrefab(name, i + 1)).ToList();

        InGameLocalisation labels = Add<InGameLocalisation>("GameLabels", canvas);
        // The scripts find these three objects by tag rather than by field, so the tags must stay
        // exactly as written.
        Label("TurnText", canvas).tag = "SNT";
        GameObject skillCover = Picture("SkillCover", canvas).gameObject;
        skillCover.tag = "Oblozhka";
        Label("SkillText", skillCover).tag = "SkillTxt";

        FieldUILocalisation letters = Add<FieldUILocalisation>("Letters", canvas);
        // Ten labels with no i, named from the key, so j gives LetterJ; they start empty and are
        // left for FieldUILocalisation to fill.
        foreach (string key in new[] { "a", "b", "c", "d", "e", "f", "g", "h", "j", "k" })
            Label("Letter" + key.ToUpper(), letters.gameObject);

        PanelHolder holder = Add<PanelHolder>("Panels", canvas);
        InGameController controller = Add<InGameController>("InGame", canvas);
        // Kept in a variable because PanelAboutSkills needs this same object as its pauseBtn
        // below.
        Button pause = Btn("Pause", canvas, level.PauseBtn_Click);

        PreparingPanel prepare = Panel<PreparingPanel>("Prepare", Panels.Prepare, holder.gameObject);
        // Each button passes its own code to prepare.Invoke: Remove 0, Rotate 1, Auto 2, Play 3.
        Btn("Rotate", prepare.gameObject, () => prepare.Invoke(1));
        labels.Auto = LabelOf(Btn("Auto", prepare.gameObject, () => prepare.Invoke(2)));
        labels.Play = LabelOf(Btn("Play", prepare.gameObject, () => prepare.Invoke(3)));
        Btn("Remove", prepare.gameObject, () => prepare.Invoke(0));

        PausePanel pausePanel = Panel<PausePanel>("PausePanel", Panels.Pause, holder.gameObject);
        labels.QMainMenu = Label("ExitQuestion", pausePanel.gameObject);
        // In this scene the localised Yes and No go to the pause panel's Exit and Continue labels.
        labels.Yes = LabelOf(Btn("Exit", pausePanel.gameObject, pausePanel.ExtitBtn_Click));
        labels.No = LabelOf(Btn("Continue", pausePanel.gameObject, controller.PausePanelContinueBtn_Click));
        Btn("Restart", pausePanel.gameObject, pausePanel.RestartBtn_Click);
        controller.PausePanel = pausePanel.gameObject;
        // An empty inactive object, so a script can toggle the in-game settings without any
        // content.
        controller.SettingsPanel = Obj("InGameSettings", canvas, false);

        GameOverPanel gameOver = Panel<GameOverPanel>("GameOver", Panels.GameOver, holder.gameObject);
        gameOver._win = Obj("WinBanner", gameOver.gameObject, false);
        labels.Win = Label("WinText", gameOver._win);
        gameOver._lose = Obj("LoseBanner", gameOver.gameObject, false);
        labels.Lose = Label("LoseText", gameOver._lose);
        for (int i = 1; i <= 3; i++)
        {
            // Lines and stars go into separate lists in matching order, so index 0 of each is
            // Line1 and Star1.
            gameOver.FillLines.Add(Picture("Line" + i, gameOver.gameObject, false).gameObject);
            gameOver.FillStars.Add(Picture("Star" + i, gameOver.gameObject, false).gameObject);
        }
        gameOver.nextLevelBtn = Btn("NextLevel", gameOver.gameObject, gameOver.NextLvlBtn_Click).gameObject;
        gameOver.restartBtn = Btn("Restart", gameOver.gameObject, gameOver.RestartBtn_Click).gameObject;
        Btn("Exit", gameOver.gameObject, gameOver.ExtitBtn_Click);

        holder.panels = new Panel[] { prepare, pausePanel, gameOver };
        // None here means no panel from this holder is chosen at scene start.
        holder.onSceneStartPanel = Panels.None;

        PanelAboutSkills skills = Add<PanelAboutSkills>("SkillsHelp", canvas);
        GameObject about = Obj("AboutSkills", skills.gameObject, false);
        // A second inactive object named Clocks, a sibling of AboutSkills rather than a field of
        // the script.
        Obj("Clocks", skills.gameObject, false);
        skills.Mines = Label("MinesText", about);
        skills.Torpedo = Label("TorpedoText", about);
        skills.FthxFth = Label("AirStrikeText", about);
        skills.FxF = Label("SalvoText", about);
        skills.Sonar = Label("SonarText", about);
        Btn("Next", about, skills.nextBtnClick);
        skills.pauseBtn = pause.gameObject;
    }

    public static void MapEditorScene()
    {
        // The map editor is a desktop tool: its pointer is a mouse, with no touches.
        Engine.TouchScreen = false;
        GameObject canvas = Obj("Canvas");
        MapEditor editor = Add<MapEditor>("MapEditor");
        editor.tilesData = editor.gameObject.AddComponent<TilesData>();
        editor.tilesData.tiles = Tiles();
        editor.fieldPrefab = FieldPrefab();
        editor.inputTextfield = Label("FieldName", canvas);
        // Built with a RectTransform from the outset, since a plain GameObject would hold a
        // Transform and the cast would fail.
        editor.tilesPanel = (RectTransform)new GameObject("Palette", typeof(RectTransform)).transform;
        editor.tilesPanel.SetParent(canvas.transform, false);

        var tile = new GameObject("Tile", typeof(RectTransform), typeof(Image), typeof(Button), typeof(MapTile));
        Label("Id", tile);
        // Engine.Prefab turns the assembled tile, with its Id label child, into the editor's tile
        // template.
        editor.tilePrefab = Engine.Prefab((RectTransform)tile.transform);

        Btn("Load", canvas, editor.LoadMap);
        Btn("Save", canvas, editor.SaveOpenMap);
    }

    #region Prefabs
    private static List<TilesData.Tile> Tiles()
    {
        // Four tiles with ids 0 to 3, sprites Tile0 to Tile3; Show prints a painted cell as the
        // digit of its id.
        return Enumerable.Range(0, 4)
            .Select(id => new TilesData.Tile(id) { sprite = new Sprite { name = "Tile" + id } })
            .ToList();
    }

    /// <summary>A field: child 0 the right-side letters (inactive), then the left-side ones, and its cell.</summary>
    private static Field FieldPrefab()
    {
        Field field = Add<Field>("Field");
        // The right-side letters are child 0 and start inactive; the left-side ones are child 1
        // and start active.
        field.rightsideLetters = Obj("RightLetters", field.gameObject, false);
        field.leftsideLetters = Obj("LeftLetters", field.gameObject);

        Cell cell = Add<Cell>("Cell");
        // The collider is a square of CellSize, which Show reads back as the cell size of each
        // field.
        cell.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(CellSize, CellSize);
        cell.gameObject.AddComponent<SpriteRenderer>();
        field.Cell = Engine.Prefab(cell);
        // The cell prefab is stored on the field before the field itself becomes a prefab.
        return Engine.Prefab(field);
    }

    private static Mark MarkPrefab(MarkType type)
    {
        // Named from the enum value, so Warning gives WarningMark.
        Mark mark = Add<Mark>(type + "Mark");
        mark.Type = type;
        mark.gameObject.AddComponent<SpriteRenderer>();
        return Engine.Prefab(mark);
    }

    /// <summary>
    /// Drawn vertical, reaching up from its first cell, so a horizontal ship turns -90 degrees about z.
    /// </summary>
    private static Ship ShipPrefab(string name, int length)
    {
        Ship ship = Add<Ship>(name);
        ship.Name = name;
        ship.BodyLength = length;
        ship.direction = Ship.Orientation.Vertical;
        BoxCollider2D body = ship.gameObject.AddComponent<BoxCollider2D>();
        body.size = new Vector2(CellSize, CellSize * length);
        // The offset moves the box up so that its first cell is centred on the ship's origin: with
        // length 4, size 0.75 by 3 and offset 1.125 give a span from -0.375 to 2.625.
        body.offset = new Vector2(0, CellSize * (length - 1) / 2);
        ship.gameObject.AddComponent<SpriteRenderer>();
        ship.Health = ship.gameObject.AddComponent<HealthProvider>();
        ship.gameObject.AddComponent<AbilityHandler>();

        // The cannon is built at the root and turned into a prefab, while its placeholder is a
        // child of the ship.
        Cannon cannon = Add<Cannon>("Cannon");
        cannon.shotSound = cannon.gameObject.AddComponent<AudioSource>();
        CannonHandler cannons = ship.gameObject.AddComponent<CannonHandler>();
        cannons.Cannons.Add(new CannonHandler.Settings
        {
            CannonPrefab = Engine.Prefab(cannon),
            CannonPlaceholder = Obj("CannonPlace", ship.gameObject),
        });
        return Engine.Prefab(ship);
    }
    #endregion
}
