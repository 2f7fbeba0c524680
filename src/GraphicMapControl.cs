/*
 * Applies the saved "Graphics" quality level once, when the scene starts. Every material in mats
 * gets a shader, the effect map objects are turned on or off, and the reflection probe objects are
 * turned on. Because mats holds Material objects, the new shader reaches every renderer that
 * shares them.
 */
using UnityEngine;

public class GraphicMapControl : MonoBehaviour {

	public Shader shaderULow, shaderFast, shaderUltra;
	public Material[] mats;

	public GameObject[] probeReflects;
	public GameObject[] effectmaps;

	// Use this for initialization
	void Start () {

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes the level 0
		// branch. Level -1 looks up the unlit lightmap shader by name instead of using the
		// assigned one.
		if (PlayerPrefs.GetInt ("Graphics") == -1) {
			shaderULow = Shader.Find ("Mobile/Unlit (Supports Lightmap)");
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderULow;
			}

			for (int i = 0; i < effectmaps.Length; i++) {
				effectmaps [i].SetActive (false);
			}
			for (int i = 0; i < probeReflects.Length; i++) {
				probeReflects [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("Graphics") == 0) {
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderFast;
			}

			for (int i = 0; i < effectmaps.Length; i++) {
				effectmaps [i].SetActive (false);
			}
			for (int i = 0; i < probeReflects.Length; i++) {
				probeReflects [i].SetActive (true);
			}
		} else if (PlayerPrefs.GetInt ("Graphics") == 1) {
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderFast;
			}

			for (int i = 0; i < probeReflects.Length; i++) {
				probeReflects [i].SetActive (true);
			}

			for (int i = 0; i < effectmaps.Length; i++) {
				effectmaps [i].SetActive (false);
			}

		} else if (PlayerPrefs.GetInt ("Graphics") == 2) {
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderUltra;
			}

			for (int i = 0; i < probeReflects.Length; i++) {
				probeReflects [i].SetActive (true);
			}

			for (int i = 0; i < effectmaps.Length; i++) {
				effectmaps [i].SetActive (true);
			}
		} else {
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderFast;
			}

			for (int i = 0; i < probeReflects.Length; i++) {
				probeReflects [i].SetActive (true);
			}

			for (int i = 0; i < effectmaps.Length; i++) {
				effectmaps [i].SetActive (true);
			}
		}
	}

}
