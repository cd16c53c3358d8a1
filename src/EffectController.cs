using UnityEngine;

/// <summary>
/// The sister game's effect controller. Only its static Instance is used (cleared on leaving).
/// </summary>
public class EffectController : MonoBehaviour
{
    public static EffectController Instance = null;
}
