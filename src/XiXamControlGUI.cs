/*
 * Shows a question image and hands two answer prefabs to ResultControl. The type indices select
 * prefabs from the XiXamGUI list, and Awake needs a scene object named "ResultControl".
 */
using UnityEngine;

public class XiXamControlGUI : MonoBehaviour {

	public GameObject UIR;
	
	GameObject goXiXam;
	ResultControl resultControl;

	void Awake () {
		resultControl = GameObject.Find ("ResultControl").GetComponent<ResultControl> ();
	}

    public void ShowImage(int xiXamType, int result, int otherResult) {

        GameObject gobjXiXam = XiXamGUI.instance.listXiXam[xiXamType];
        GameObject gobjResult = XiXamGUI.instance.listXiXam[result];
        GameObject gobjOtherResult = XiXamGUI.instance.listXiXam[otherResult];

		createQuestion (gobjXiXam);
		createAnswer (gobjResult, gobjOtherResult);
	}

	private void createQuestion(GameObject gobjXiXam) {

		// The question instance is kept in goXiXam so DestroyGUI can remove it. A second call
		// replaces that reference.
		goXiXam = Instantiate (gobjXiXam, new Vector3 (0, 0, 0), transform.rotation) as GameObject;
		goXiXam.transform.parent = UIR.transform;
		goXiXam.transform.localScale = new Vector3 (1f, 1f, 0f);
		goXiXam.transform.localPosition = new Vector3 (0, 180, 0);
	}

	private void createAnswer(GameObject gobjResult, GameObject gobjOtherresult) {

		// This fixed scale is passed along to ResultControl for both answers.
		Vector3 widthHeigh = new Vector3 (0.4f, 0.41f, 1f);
		resultControl.handleCreateResult (gobjResult, gobjOtherresult, widthHeigh, null);
	}

	public void DestroyGUI() {
		Destroy (goXiXam);
	}
}
