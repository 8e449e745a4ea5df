/*
 * Picks one of three types at random and passes it, along with the other two types, to the
 * XiXamControlGUI component that Awake caches from the same GameObject.
 */
using UnityEngine;

public class XiXamControl : MonoBehaviour {

	public const int KEO = 0;
	public const int BAO = 1;
	public const int BUA = 2;
	
	XiXamControlGUI xixamControlGUI;

	void Awake () {

		xixamControlGUI = gameObject.GetComponent<XiXamControlGUI> ();

	}

	public void RandomGame() {

        int xiXamType = RandomType();
        int result = xiXamType;
        int otherResult = xiXamType;

        // Each case assigns the two types other than the picked one, in a fixed order per type.
        switch (xiXamType) {

            case KEO:
                result = BUA;
                otherResult = BAO;
                break;

            case BAO:
                result = KEO;
                otherResult = BUA;
                break;

            case BUA:
                result = BAO;
                otherResult = KEO;
                break;
        }

		xixamControlGUI.ShowImage (xiXamType, result, otherResult);
	}

	private int RandomType() {
		// The integer Random.Range excludes its upper bound, so the + 1 yields 0, 1 or 2.
		return Random.Range (KEO, BUA + 1);
	}

	public void DestroyUI() {
		xixamControlGUI.DestroyGUI ();
	}
}
