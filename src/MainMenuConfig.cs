using UnityEngine;

// ReSharper disable once CheckNamespace
public class MainMenuConfig : MonoBehaviour {
	
 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	       
}
