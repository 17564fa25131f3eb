/*
 * Sets localised texts for the in-game labels and offers static helpers that change the skill
 * caption and the turn indicator. Start finds three objects by tag and stores them in static
 * fields, so the helpers work only after Start has run. Cell's miss coroutine calls
 * ChangeShipsNdTurnTxt to switch between the computer's and the player's turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameLocalisation : MonoBehaviour
{
    public Text Auto, Play, Win, Lose, QMainMenu, Yes, No;
    public static Text SkillText = null;
    public static Image SkillBackground;
    public static Text ShipsNdTurn;

    /// <summary>
    /// InGameController checks this before showing the banner ad.
    /// </summary>
    public static bool textSkill = false;

    void Start()
    {
        // FindGameObjectWithTag returns null when no object has the tag, and then GetComponent
        // throws.
        SkillText = GameObject.FindGameObjectWithTag("SkillTxt").GetComponent<Text>();
        SkillBackground = GameObject.FindGameObjectWithTag("Oblozhka").GetComponent<Image>();
        ShipsNdTurn = GameObject.FindGameObjectWithTag("SNT").GetComponent<Text>();

        Auto.text = Localisation.GetString("Auto");
        Play.text = Localisation.GetString("Play");
        Win.text = Localisation.GetString("Win");
        Lose.text = Localisation.GetString("Lose");
        QMainMenu.text = Localisation.GetString("ExitToMenu");
        Yes.text = Localisation.GetString("Yes");
        No.text = Localisation.GetString("No");
        ShipsNdTurn.text = Localisation.GetString("PlaceShips");
    }

    public static void ChangeTxtSkill(string txt)
    {
        // Each ability name sets its localised caption and makes the background opaque; "prost"
        // blanks the text and makes the background transparent; unknown names leave both
        // unchanged.
        switch (txt)
        {
            case "AoE5x5AsyncAbility": SkillText.text = Localisation.GetString("5x5");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "AoE4x4Ability": SkillText.text = Localisation.GetString("4x4");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "TorpedoAbility": SkillText.text = Localisation.GetString("Torpedo");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "SonarAbility": SkillText.text = Localisation.GetString("Sonar");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "MinesAbility": SkillText.text = Localisation.GetString("Mines");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "NoneSkill": SkillText.text = Localisation.GetString("NoneSkill");
                SkillBackground.color = new Color(1, 1, 1, 1);
                break;
            case "prost": SkillText.text = " ";
                SkillBackground.color = new Color(1, 1, 1, 0);
                break;
            default:
                break;
        }
    }
    public static void ChangeShipsNdTurnTxt(string txt)
    {
        // YourMove shows the YourTurn string and CompMove shows CompTurn; any other value changes
        // nothing.
        switch (txt)
        {
            case "YourMove":
                ShipsNdTurn.text = Localisation.GetString("YourTurn");
                break;
            case "CompMove":
                ShipsNdTurn.text = Localisation.GetString("CompTurn");
                break;
            case "PlaceShips":
                ShipsNdTurn.text = Localisation.GetString("PlaceShips");
                break;
            default:
                break;
        }
    }
}
