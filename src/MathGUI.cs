/*
 * Holds the prefabs the math question screen builds from in one instance that persists across
 * scenes; a later copy destroys itself in Awake, so instance keeps the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class MathGUI : MonoBehaviour {

	public static MathGUI instance;
	public List<GameObject> listNumber;
	public List<GameObject> listOperator;
	public List<GameObject> listCompare;
	public GameObject prefabQuest;
	public GameObject prefabEqual;
	public GameObject prefabGreater;
	public GameObject prefabLess;
	public GameObject background;

	void Awake() {
		if (instance) {
			DestroyImmediate(this.gameObject);
		}
		else {
			DontDestroyOnLoad(this.gameObject);
			instance = this;
		}
	}
}
