/*
 * Sets every material in mats to a shader chosen by the saved "Graphics" level at Start. Level -1
 * finds the unlit lightmap shader by name, 0 uses shaderFast, 1 and unlisted levels use shaderReg,
 * and 2 uses shaderUltra. A missing key reads as 0.
 */
using UnityEngine;

public class SoldierGraphicControl: MonoBehaviour {

	public Shader shaderULow, shaderFast, shaderReg, shaderUltra;
	public Material[] mats;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("Graphics") == -1 ) {
			shaderULow = Shader.Find ("Mobile/Unlit (Supports Lightmap)");
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderULow;
			}
		} else if (PlayerPrefs.GetInt ("Graphics") == 0) {
			// An unassigned shaderFast falls back to Mobile/Diffuse.
			if (shaderFast == null) {
				shaderFast = Shader.Find ("Mobile/Diffuse");
			}
			for (int i = 0; i < mats.Length; i++) {
				mats [i].shader = shaderFast;
			}
		}
		else if (PlayerPrefs.GetInt ("Graphics") == 1) {

			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderReg;
			}

		} else if (PlayerPrefs.GetInt ("Graphics") == 2) {

			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderUltra;
			}

		} else {
			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderReg;
			}
		}

	}





}
