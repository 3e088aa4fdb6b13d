using UnityEngine;

/// <summary>
/// Holds the language the player chose, as the suffix of its texts.
/// </summary>
public class LanguageManager : MonoBehaviour
{
	public static string choosenLanguage = "_eng";
}
