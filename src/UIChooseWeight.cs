using UnityEngine;

/// <summary>
/// All selection behavior, Start and Update included, lives in UIIcon.
/// </summary>
public class UIChooseWeight : UIIcon {
}
