/*
 * Picks which object set a soldier shows from the saved "Graphics" level. Levels 0 and 1, which
 * include a missing key, show regObject and hide heightObject; other levels do the reverse and
 * start SetOnShadow. That coroutine hides goShadow and waits four seconds. It then waits until the
 * SoldierControl on the same object is out of the helicopter, then out of the truck, before
 * showing the shadow.
 */
using UnityEngine;
using System.Collections;

public class SoldierObjectControl : MonoBehaviour {

	public GameObject[] regObject, heightObject;
	public GameObject goShadow;

	SoldierControl soldierControl;
	// Use this for initialization
	void Start () {
		soldierControl = GetComponent<SoldierControl> ();
		if (PlayerPrefs.GetInt ("Graphics") == 1 || PlayerPrefs.GetInt ("Graphics") == 0) {
			for (int i = 0; i < regObject.Length; i++) {
				regObject [i].SetActive (true);
			}
			for (int i = 0; i < heightObject.Length; i++) {
				heightObject [i].SetActive (false);
			}
		} else {
			for (int i = 0; i < regObject.Length; i++) {
				regObject [i].SetActive (false);
			}
			for (int i = 0; i < heightObject.Length; i++) {
				heightObject [i].SetActive (true);
			}
			StartCoroutine ("SetOnShadow");
		}	
	}

	IEnumerator SetOnShadow(){
		goShadow.SetActive(false);
		yield return new WaitForSeconds (4);
		if (soldierControl.isInHelicopter) {
			yield return new WaitUntil (() => !soldierControl.isInHelicopter);
		}
		if (soldierControl.isInTruckCar) {
			yield return new WaitUntil (() => !soldierControl.isInTruckCar);
		}
		goShadow.SetActive(true);
	}
}
