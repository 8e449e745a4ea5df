/*
 * Stretches a line sprite between two dot sprites. DrawLine puts it at their midpoint, and
 * CalcRotation turns it to their angle and sets its width to their distance, all from local
 * positions.
 */
using UnityEngine;

public class Test : MonoBehaviour {

	public UISprite Dot1;
	public UISprite Dot2;

	public UISprite line;

	public PopupManager popupManager;

	// Use this for initialization
	void Start () {
	
	}

	void DrawLine ( UISprite Dot1, UISprite Dot2, UISprite line) {

	
		// Dots at (0, 0) and (30, 40) give width 30, height 40 and length 50.
		float width = Mathf.Abs( Dot1.transform.localPosition.x - Dot2.transform.localPosition.x );
		float height = Mathf.Abs( Dot1.transform.localPosition.y - Dot2.transform.localPosition.y );
		float lineLen = Mathf.Sqrt ( width * width + height * height);
		
		// Starting at Dot1 and stepping half of each gap toward Dot2 lands on the midpoint, (15,
		// 20) in that example.
		line.transform.localPosition = Dot1.transform.localPosition;
		if (Dot1.transform.localPosition.x > Dot2.transform.localPosition.x) {
			line.transform.localPosition -= new Vector3( width / 2 , 0, 0) ;
		}
		else {
			line.transform.localPosition += new Vector3 (width / 2 , 0, 0) ;
		}
		
		if (Dot1.transform.localPosition.y > Dot2.transform.localPosition.y) {
			line.transform.localPosition -= new Vector3 (0 , height / 2, 0) ;				
		}
		else {
			line.transform.localPosition += new Vector3 (0 , height / 2, 0) ;				
		}
		
		CalcRotation( Dot1, Dot2, line, width, height, lineLen);
		
	}

	void CalcRotation ( UISprite Dot1, UISprite Dot2, UISprite line, float width, float height, float lineLen )
	{
		float x1 = Dot1.transform.localPosition.x;
		float x2 = Dot2.transform.localPosition.x;
		float y1 = Dot1.transform.localPosition.y;
		float y2 = Dot2.transform.localPosition.y;
		
		// Asin of height over length gives the slope angle between 0 and 90 degrees, 53.13 for the
		// 30-40-50 example.
		float rad = Mathf.Asin ( Mathf.Abs( height ) / Mathf.Abs( lineLen) ) ;
		float deg = rad * Mathf.Rad2Deg;
		float angle = 0;
		
		// When x and y change in the same direction the slope is positive and deg is kept;
		// opposite directions give 360 minus deg.
		if (x1 < x2) {
			
			if (y1 > y2) {
				angle = 360 - deg;
			}
			else {
				angle = deg;
			}
			
		}
		else {
			
			if (y1 > y2) {
				angle = deg;
			}
			else {
				angle = 360 - deg;
			}
			
		}
		
		line.transform.localRotation = Quaternion.Euler(0, 0, angle);
		// Width is the distance truncated to whole units, 50 in the example.
		line.width = (int)lineLen;
		
	}
}
