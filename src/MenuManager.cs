/*
 * Handles menu clicks by the name of the selected UI object. Player loads the GameLevel scene,
 * Help and Setting show their panels, and Close and Cancel hide them.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuManager : MonoBehaviour {

	public GameObject panelHelp;
	public GameObject panelSetting;

	void Start() {
	
	}
	
	void Update() {
	
	}

	public void buttonMenu() {

		switch(EventSystem.current.currentSelectedGameObject.name) {
		case "Player":
			Application.LoadLevel("GameLevel");
			break;
		case "Help":
			panelHelp.active = true;
			break;
		case "Setting":
			panelSetting.active = true;
			break;
		case "Close":
			panelHelp.active = false;
			break;
		case "Cancel":
			panelSetting.active = false;
			break;
		}
	}
}
