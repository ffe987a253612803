using UnityEngine;

public class EnvironmentHandler : MonoBehaviour {


	public GameObject[] _collidersList = null;

	public GameObject _FlagObj = null;

	public GameObject _LaternObj = null;

	public GameObject _FireObj = null;

	public GameObject[] DayThemeObstacles;
	public GameObject[] NightThemeObstacles;

	private bool mb_ISNight = true;
	private int isNight = 0; //Using 0 for day time and 1 for night time

	// Use this for initialization
	void Start () {
		// A missing key reads as 0, so a fresh install starts in day mode.
		isNight = PlayerPrefs.GetInt ("IS_GAME_NIGHT_THEME");
		
		if (isNight == 0) {
			mb_ISNight = false;
		}
		else{
			mb_ISNight = true;
		}

		setDayAndNightThemeObstacles ();

		//Hide lantern and fire during day time
		if (isNight == 0){
			// The fire is only checked when the lantern was active, so on its own the fire is left
			// as it is.
			if(_LaternObj != null && _LaternObj.activeInHierarchy){
				_LaternObj.SetActive(false);
				
				if(_FireObj != null && _FireObj.activeInHierarchy){
					_FireObj.SetActive(false);
				}
			}
		}


	}

	void setDayAndNightThemeObstacles(){
		foreach (GameObject gObj in DayThemeObstacles) {
			// Exactly one of the two sets stays active.
			gObj.SetActive(!mb_ISNight);

		}
		foreach (GameObject gObj in NightThemeObstacles) {
			gObj.SetActive(mb_ISNight);
		}
	}

	//Method to enable/disable colliders if and only if their state differs
	public void resetColliderInEnvironment(bool isEnable){
		if(_collidersList != null && _collidersList.Length > 0){
			foreach(GameObject _obj in _collidersList){
				Collider col = _obj.GetComponent<Collider>();
				if(col != null){
					// A collider is only written when its state differs from the request.
					if(col.enabled != isEnable){
						col.enabled = isEnable;
					}
				}
			}
		}
	}

	public void resetFlagObjectVisibility(bool isEnable){
		// Nothing happens unless the flag's state actually changes. The lantern follows the flag
		// only at night.
		if(_FlagObj != null && _FlagObj.activeInHierarchy != isEnable){
			_FlagObj.SetActive(isEnable);

			//Check if night then only enable/disable laterns
			if(isNight == 0){
				return;
			}

			if(_LaternObj != null && _LaternObj.activeInHierarchy != isEnable){
				_LaternObj.SetActive(isEnable);
			}
		}
	}
}
