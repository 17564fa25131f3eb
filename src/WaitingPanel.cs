/*
 * Waiting panel whose cancel button loads MainScene; its back action does nothing.
 */
using UnityEngine.SceneManagement;

public class WaitingPanel : Panel {
    public override void SetPrevious() {
        
    }

    public void CancelBtn_Click() {
        SceneManager.LoadScene("MainScene");
    }
}
