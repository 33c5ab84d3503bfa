/*
 * Main menu that ignores clicks until AnimateFinished sets the flag. Each menu button destroys the
 * menu and opens its own screen, while ExitGame saves data before quitting.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{

	bool isClickButton = false;

	private void AnimateFinished()
	{
		isClickButton = true;
	}

	private void ButtonMessage(GameObject obj)
	{
		if(!isClickButton)
		{
			return;
		}

		switch(obj.name)
		{
		case "StartGame":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.ShowGameLevel();
			break;
		case "SetAnOption":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.ShowGameSetting();
			break;
		case "HelpAbout":
			NGUITools.Destroy(gameObject);
			UIManager.UIManagerScript.ShowInfo();
			break;
		case "ExitGame":
			UIManager.SaveData();
			Application.Quit();
			break;
		}
	}
}
