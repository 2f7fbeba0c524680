/*
 * Chooses the shader for every material in mats from the saved "Graphics" level at Start. Level -1
 * finds the unlit lightmap shader by name, 0 uses shaderlow and sets _Shininess to 0.8, 1 uses
 * shaderFast, and 2 or any other level uses shaderUltra. A missing key reads as 0.
 */
using UnityEngine;

public class WeaponGraphicControl : MonoBehaviour {

	public Shader shaderUlow, shaderlow, shaderFast, shaderUltra;
	public Material[] mats;

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("Graphics") == -1) {

			shaderUlow = Shader.Find ("Mobile/Unlit (Supports Lightmap)");
			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderUlow;
				
			}
		}else if (PlayerPrefs.GetInt ("Graphics") == 0) {

			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderlow;
				mats [i].SetFloat ("_Shininess", 0.8f);
			}

		} else if (PlayerPrefs.GetInt ("Graphics") == 1) {

			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderFast;

			}

		} else if (PlayerPrefs.GetInt ("Graphics") == 2) {
			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderUltra;
			}

		} else {
			for (int i = 0; i < mats.Length; i++){
				mats [i].shader = shaderUltra;
			}

		}



	}





}
