/*
 * Base for menu panels: a Panels type tag, show and hide, and an abstract back action.
 */
using UnityEngine;

public abstract class Panel : MonoBehaviour {
    public Panels Type;

    public void Hide() {
        this.Visible(false);
    }
    public void Show() {
        this.Visible(true);
    }

    public abstract void SetPrevious();
}
