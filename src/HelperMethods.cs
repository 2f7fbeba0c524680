/*
 * Random picks from lists, either uniform or weighted by percentages.
 */
using UnityEngine;
using System.Collections.Generic;

public static class HelperMethods
{
	public static T GetRandomObjectInList<T> (List<T> listObject){
		return listObject[Random.Range(0,listObject.Count)];
	}

	/// <summary>
	/// Weighted pick: for [20, 30, 50], a roll of 0.35 is not under 0.2 and drops to 0.15, then
	/// falls under 0.3 and returns 1.
	/// </summary>
	public static int ChooseObjectWithPercent(List<int> listPercent){
		float total = 0;
		foreach (int percent in listPercent) {
			total += percent/100f;
		}
		float rPos = Random.value * total;
		for (int i = 0; i < listPercent.Count; i++) {
			if (rPos < (listPercent[i]/100f)) {
				return i;
			}
			rPos -= (listPercent[i]/100f);
		}
		return listPercent.Count -1;
	}
}
