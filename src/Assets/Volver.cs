using UnityEngine;

public class Volver : MonoBehaviour 
{
	public Texture btnTexture;
	
	// Use this for initialization
	public virtual void Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	//Esto dibuja el botón de volver aunque se reemplazo por el de flecha no pudimos quitarlo por que en un 
	//futuro lo iba a ocupar
	public virtual void OnGUI()
	{
		// With no texture assigned it logs an error and draws nothing.
		if (!btnTexture)
		{
		    Debug.LogError("Mal");
		    return;
		}
		 
		// A 100-pixel button at (10, 50) that loads scene index 0.
		if(GUI.Button (new Rect (10,50,100,100), btnTexture ))
			Application.LoadLevel (0); 
	}
}
