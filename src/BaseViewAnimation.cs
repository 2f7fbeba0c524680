/*
 * Empty show and hide animation hooks that BaseView calls; subclasses override them.
 */
using UnityEngine;

public class BaseViewAnimation : MonoBehaviour {

	public virtual void ShowAnimation(){
	}

	public virtual void HideAnimation(){
	}
}
