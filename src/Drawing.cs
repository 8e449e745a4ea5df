using UnityEngine;

/// <summary>
/// Draws lines in immediate-mode GUI by stretching and rotating a 1x1 texture, so it must be called
/// from OnGUI.
/// </summary>
public class Drawing
{
	/// <summary>
	/// Created on the first draw and then reused by every call.
	/// </summary>
	public static Texture2D lineTex;
 
	/// <summary>
	/// Draws a line from pointA to PointB
	/// </summary>
	/// <param name="rect">Rect.</param>
	public static void DrawLine(Rect rect)
    {
        // Overloads without a colour use GUI.contentColor, and overloads without a width use 1.
        DrawLine(rect, GUI.contentColor, 1.0f);
    }
 
    /// <summary>
    /// Draws a line from pointA to PointB with the specificed color
    /// </summary>
    /// <param name="rect">Rect.</param>
    /// <param name="color">Color.</param>
    public static void DrawLine(Rect rect, Color color)
    {
        DrawLine(rect, color, 1.0f);
    }
 
    /// <summary>
    /// Draws a line from pointA to PointB with the specified width
    /// </summary>
    /// <param name="rect">Rect.</param>
    /// <param name="width">Width.</param>
    public static void DrawLine(Rect rect, float width)
    {
        DrawLine(rect, GUI.contentColor, width);
    }
 
    /// <summary>
    /// Draws a line from pointA to PointB with the specified color and width
    /// </summary>
    /// <param name="rect">Rect.</param>
    /// <param name="color">Color.</param>
    /// <param name="width">Width.</param>
    public static void DrawLine(Rect rect, Color color, float width)
    {
        // The Rect is read as a start corner plus an offset, so Rect(10,20,30,-5) draws from
        // (10,20) to (40,15).
        DrawLine(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
    }
 
	/// <summary>
	/// Draws a line from pointA to PointB
	/// </summary>
	/// <param name="pointA">PointA.</param>
	/// <param name="pointB">PointB.</param>
	public static void DrawLine(Vector2 pointA, Vector2 pointB)
    {
        DrawLine(pointA, pointB, GUI.contentColor, 1.0f);
    }
 
    /// <summary>
    /// Draws a line from pointA to PointB with the specified color
    /// </summary>
    /// <param name="pointA">PointA.</param>
    /// <param name="pointB">PointB.</param>
    /// <param name="color">Color.</param>
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color)
    {
        DrawLine(pointA, pointB, color, 1.0f);
    }
 
    /// <summary>
    /// Draws a line from pointA to PointB with the specified width
    /// </summary>
    /// <param name="pointA">PointA.</param>
    /// <param name="pointB">PointB.</param>
    /// <param name="width">Width.</param>
    public static void DrawLine(Vector2 pointA, Vector2 pointB, float width)
    {
        DrawLine(pointA, pointB, GUI.contentColor, width);
    }
 
	    // Note that the OnGUI method requires a matrix that includes the scaling 
    //  factors dependeding on the object scaling performed by the user.

    /// <summary>
    /// Draws a line from pointA to PointB. Note that the OnGUI method requires that you calculate
    /// all object scaling. This means that the pointA and pointB values should take scaling into consideration.
    /// This function also draws an expanded Texture2D, not simply rendering a stretched rectangle.
    /// </summary>
    /// <param name="pointA">PointA.</param>
    /// <param name="pointB">PointB.</param>
    /// <param name="color">Color.</param>
    /// <param name="width">Width.</param>
    public static void DrawLine(Vector2 pointA, Vector2 pointB, Color color, float width)
    {
        //Save the current GUI matrix, since we're going to make changes to it.
        Matrix4x4 matrix = GUI.matrix;
 
        // Store current GUI color, so we can switch it back later,
        // and set the GUI color to the color parameter
        if (!lineTex)
            lineTex = new Texture2D(1, 1);
 
        // The texture is tinted through GUI.color, which is restored afterwards so later GUI calls
        // keep their colour.
        Color savedColor = GUI.color;
        GUI.color = color;
 
        // Determine the angle of the line.
        float angle = Vector3.Angle(pointB - pointA, Vector2.right);
 
        // Vector3.Angle always returns a positive number.
        // If pointB is above pointA, then angle needs to be negative.
        if (pointA.y > pointB.y) { angle = -angle; }
       
        // Stretches the 1x1 texture to line length by width around pointA, so (0,0) to (3,4)
        // becomes 5 px long. Rotation then follows, and GUI.matrix is restored at the end.
        GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + 0.5f));
        
        // Rotate the GUI around the fpA point
        GUIUtility.RotateAroundPivot(angle, pointA);
 
        //Finally, render the texture.
        GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
 
        //Restore the GUI matrix.
        GUI.matrix = matrix;
 
        //Restore the GUI color.
        GUI.color = savedColor;
    }
}
