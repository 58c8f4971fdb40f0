/*
 * Draws an immediate-mode image button near the top-right corner that loads the "DomePortMenu"
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuInstruction : MonoBehaviour
{
    public Font guiFont;
    public Texture btBackTx;
    
    void Start()
    {
      
    }
    
	void OnGUI () 
	{
		// The background alpha is 0, so only the button texture shows.
		GUI.backgroundColor = new Color (0,0,0,0);
	
		if(GUI.Button(new Rect(Screen.width - 100, 20, 60, 60), btBackTx))
		{
            Application.LoadLevel("DomePortMenu");
        }     
                      
   }
   
   
    void Update()
    {
        
    }
}
