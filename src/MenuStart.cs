/*
 * Immediate-mode start menu with two buttons in a centred area: "Load Scene" opens Planet180 and
 * "Instructions" opens DomePortInstruction. computerMode is a static field shared with
 * MenuNavigation, and OnGUI sets it back to 1 on every GUI event while this menu is drawn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuStart : MonoBehaviour
{
    public Texture logo;
    public Font guiFont;
    public static int computerMode;
    
    void Start()
    {
      
    }
    
	void OnGUI () 
	{
        computerMode = 1;     
                
        GUI.skin.font = guiFont;
        // The 600-pixel-wide area is centred horizontally and starts 100 pixels below the middle
        // of the screen. On a 1920×1080 screen its corner is at (660, 640).
        GUILayout.BeginArea(new Rect (Screen.width / 2 - 300, Screen.height / 2 + 100, 600, 500));
		
		GUILayout.BeginVertical ();

		GUILayout.BeginHorizontal ();

		if (GUILayout.Button ("Load Scene", GUILayout.Height (25))) 
		{
            Application.LoadLevel("Planet180");
        }

        if (GUILayout.Button ("Instructions", GUILayout.Height (25))) 
		{
            Application.LoadLevel("DomePortInstruction");
        }   
           
        GUILayout.EndHorizontal ();

		GUILayout.EndVertical ();
                
        GUILayout.EndArea();
    }
    
    void Update()
    {
    }
}
