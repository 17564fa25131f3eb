/*
 * Controls for placing ships. Awake caches the child buttons, stores the first three buttons'
 * positions and exposes the first three children as static rotate, auto and play objects. Invoke
 * maps button IDs 0 to 3 onto the RemoveShips, Rotate, AutoLocate and Play events and raises the
 * one chosen if it has subscribers. Each time the panel is enabled, the first three buttons are
 * set below their home positions and slide back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PreparingPanel : Panel {
    public static GameObject rotateBtn;
    public static GameObject autoBtn;
    public static GameObject playBtn;

    private Button[] _buttons;
    /// <summary>
    /// These are the home positions of the first three buttons, filled once in Awake.
    /// </summary>
    private Vector3[] _corButtons = new Vector3[3];

    public event Action RemoveShips;
    public event Action Rotate;
    public event Action AutoLocate;
    public event Action Play;

    void Awake() {
        // The order follows the hierarchy, and the loop below needs at least three buttons.
        this._buttons = this.GetComponentsInChildren<Button>();
        
        for (int i = 0; i < this._corButtons.Length; i++) {
            this._corButtons[i] = this._buttons[i].transform.position;
        }

        rotateBtn = this.gameObject.transform.GetChild(0).gameObject;
        autoBtn = this.gameObject.transform.GetChild(1).gameObject;
        playBtn = this.gameObject.transform.GetChild(2).gameObject;
    }

    public void Invoke(int btnID) {
        // The array is rebuilt on each call so it holds the handlers subscribed at that moment. A
        // btnID outside 0 to 3 throws.
        var actions = new Action[] { 
            RemoveShips,
            Rotate,
            AutoLocate,
            Play
        };

        if(actions[btnID] != null) {
            actions[btnID]();
        }
    }

    public void ForButtons(Action<IEnumerable<Button>> action) {
        action(_buttons);
    }

    void OnEnable() {
        for (int i = 0; i < this._corButtons.Length; i++) {
            var btn = this._buttons[i];
            var truePos = this._corButtons[i];
            // Button i starts 6 + i units lower; for example, button 1 starts 7 units below its
            // home.
            var verticalOffset = truePos - new Vector3(0, 6 + i);

            btn.PositionV(verticalOffset);
            btn.SmoothMove(truePos, new TransitionConfig(5f));
        }
    }

    public override void SetPrevious() {
        throw new NotSupportedException();
    }
}
