/*
 * While enabled, repaints this object's UISprite with the static ThemeColour each time MenuManager
 * raises ColorChanged.
 */
using UnityEngine;
public class PlaneController : MonoBehaviour
{
	public static Color32 ThemeColour = Color.white;
	public static bool White = true;
	//Opposite for ThemeColour
	void OnEnable()
	{
		MenuManager.ColorChanged += ApplyThemeColour;
	}

	void OnDisable()
	{
		MenuManager.ColorChanged -= ApplyThemeColour;
	}

	void ApplyThemeColour()
	{
		GetComponent<UISprite>().color = ThemeColour;
	}
}
