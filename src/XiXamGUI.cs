/*
 * Keeps one XiXamGUI across scene loads. A later copy destroys its own GameObject, so listXiXam is
 * read from the first instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class XiXamGUI : MonoBehaviour {

	public static XiXamGUI instance;
	public List<GameObject> listXiXam;

	void Awake() {
		if(instance){
						DestroyImmediate (this.gameObject);
				} else {
						DontDestroyOnLoad (this.gameObject);
						instance = this;
				}
	}
}
