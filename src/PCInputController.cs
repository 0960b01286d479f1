using UnityEngine;

/// <summary>
/// On-Mouse System which works only in pc. 
/// </summary>
public class PCInputController : MonoBehaviour {
    /// <summary>
    /// See InputController
    /// </summary>
    void Start() {
    }
	
    /// <summary>
    /// Detect any mouse down event and trigger corresponded event.
    /// </summary>
    void Update() {
        // Checked in order down, held, up. A press frame sends only InputOnMouseDown, with the
        // button that went down; any of the three buttons counts.
        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2)) {
            TriggerInputEvent("InputOnMouseDown", Input.GetMouseButtonDown(0) ? 0 : Input.GetMouseButtonDown(1) ? 1 : 2);
        } else if (Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) {
            TriggerInputEvent("InputOnMouseDrag");
        } else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)) {
            TriggerInputEvent("InputOnMouseUp");
        }
    }

    /// <summary>
    /// See InputController.
    /// </summary>
    void LateUpdate() {

    }

    /// <summary>
    /// Trigger input event.
    /// </summary>
    /// <param name="eventStr"> 
    /// "InputOnMouseDown" or "InputOnMouseDrag" or "InputOnMouseUp"
    /// </param>
    void TriggerInputEvent(string eventStr, int button = 0) {
        Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Every collider within 300 units along the ray gets the message, not just the nearest.
        // Objects without a receiver are skipped.
        RaycastHit[] hits = Physics.RaycastAll(r, 300);

        foreach (RaycastHit hit in hits) {
            hit.collider.gameObject.SendMessage(eventStr, button, SendMessageOptions.DontRequireReceiver);
        }
    }
}
