using UnityEngine;

/// <summary>
/// Base of the race's state screens.
/// </summary>
public class UIState : MonoBehaviour
{
}
