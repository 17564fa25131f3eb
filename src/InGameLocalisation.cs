using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the static labels that other scripts update; they are found by tag in Start, so static
/// calls made before then will fail.
/// </summary>
public class InGameLocalisation : MonoBehaviour
{
    public Text Auto, Play, Win, Lose, QMainMenu, Yes, No;
    public static Text ololo = null;
    public static Image lala;
    public static Text ShipsNdTurn;

    public static bool textSkill = false;

    void Start()
    {
        ololo = GameObject.FindGameObjectWithTag("SkillTxt").GetComponent<Text>();
        lala = GameObject.FindGameObjectWithTag("Oblozhka").GetComponent<Image>();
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

    /// <summary>
    /// Shows the localised name of an ability and makes the backing image opaque; "prost" blanks
    /// the text and makes the image transparent. Unknown names change nothing.
    /// </summary>
    public static void ChangeTxtSkill(string txt)
    {
        switch (txt)
        {
            case "AoE5x5AsyncAbility": ololo.text = Localisation.GetString("5x5");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "AoE4x4Ability": ololo.text = Localisation.GetString("4x4");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "TorpedoAbility": ololo.text = Localisation.GetString("Torpedo");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "SonarAbility": ololo.text = Localisation.GetString("Sonar");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "MinesAbility": ololo.text = Localisation.GetString("Mines");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "NoneSkill": ololo.text = Localisation.GetString("NoneSkill");
                lala.color = new Color(1, 1, 1, 1);
                break;
            case "prost": ololo.text = " ";
                lala.color = new Color(1, 1, 1, 0);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Sets the turn or placement status line; unknown keys leave it unchanged.
    /// </summary>
    public static void ChangeShipsNdTurnTxt(string txt)
    {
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
