/*
 * A scene-persistent holder of the shared prefabs and colors, reached through instance. The first
 * copy to wake survives scene loads, and any later copy destroys its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class ImageTypes
{
    public List<GameObject> listImage;
}
public class ImageGUI : MonoBehaviour
{
    public static ImageGUI instance;
    public GameObject QuestionGO;
    public GameObject ArrowGO;
    public List<GameObject> imageTypes;
    public List<Color> imageColors;
    private void Awake()
    {
        
     
            if (instance)
            {
                DestroyImmediate(gameObject);
            }
            else
            {
                DontDestroyOnLoad(gameObject);
                instance = this;
            }
        
    }
}
