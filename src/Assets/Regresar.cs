using UnityEngine;

public class Regresar : MonoBehaviour 
{
		
	
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Space returns to scene index 0.
		if(Input.GetKeyDown("space")) //Aqui hace la funcion para regresar a el menu
			Application.LoadLevel (0); 
	}
}
