using UnityEngine;

public class Menu : MonoBehaviour 
{

	// Use this for initialization
	public virtual void  Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	  	// Any non-zero value of the Jump axis loads scene index 1.
	  	if( Input.GetAxis("Jump") != 0) //Si le das click a un botón cambiamos de escena
			Application.LoadLevel (1); 
	}
}
