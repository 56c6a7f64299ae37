using UnityEngine;

/// <summary>
/// The play-again button's script.
/// </summary>
public class ClickPlayAgain : MonoBehaviour
{
}
