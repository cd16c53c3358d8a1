using UnityEngine;

/// <summary>
/// The sister game's main UI. Only its static Instance is used (cleared on leaving).
/// </summary>
public class MainUICtrl : MonoBehaviour
{
    public static MainUICtrl Instance = null;
}
