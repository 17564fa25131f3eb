/*
 * Fills the menu's labels on Start with Localisation strings looked up by key; each Text field
 * must be assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuSceneLocalisation : MonoBehaviour
{
    public Text FGame;
    public Text CGame;
    public Text AGame;
    public Text ClGame;
    public Text Ez;
    public Text Norm;
    public Text Hard;
    public Text Yes;
    public Text No;
    public Text QLeaveGame;

    // Use this for initialization
    void Start()
    {
        FGame.text = Localisation.GetString("FastGame");
        // Keys don't always echo field names: CGame takes "Company" and QLeaveGame takes
        // "CloseGame".
        CGame.text = Localisation.GetString("Company");
        AGame.text = Localisation.GetString("AdvancedGame");
        ClGame.text = Localisation.GetString("ClassicGame");
        Ez.text = Localisation.GetString("Easy");
        Norm.text = Localisation.GetString("Normal");
        Hard.text = Localisation.GetString("Hard");
        Yes.text = Localisation.GetString("Yes");
        No.text = Localisation.GetString("No");
        QLeaveGame.text = Localisation.GetString("CloseGame");
    }
}
