/*
 * Picks a level from 1 to 4 with horizontal input, wrapping at both ends, and spins the object
 * around the world origin while ignoring input; space loads that scene, or quits when 4 is chosen.
 */
using UnityEngine;

public class MoverSeleccion : MonoBehaviour 
{
	public int gradosPorSegundo = 90;
	public bool rotando;
	public int direccion;
	public float tiempo;
	public int  nivel = 1;
	
	// Update is called once per frame
	public virtual void Update () 
	{
		
		if(!rotando)
		{
			
			if(Input.GetKeyDown("space"))
				if(nivel == 4)
					Application.Quit();
				else
					Application.LoadLevel (nivel);
		
			if(Input.GetAxis("Horizontal") < 0 )
			{
				direccion = 1;
				rotando = true;
				
				if(nivel > 1)
					nivel--;
				else
					nivel = 4;
			}
			if(Input.GetAxis("Horizontal") > 0 )
			{
				direccion = -1;
				rotando = true;
				
				if(nivel < 4)
					nivel++;
				else
					nivel = 1;
			}
		}
		else
		{
			// At 90 degrees per second, about one second of turning gives roughly a 90 degree
			// step.
			if(tiempo < 1){
				transform.RotateAround(Vector3.zero, Vector3.up, direccion * gradosPorSegundo * Time.deltaTime);
				tiempo += Time.deltaTime;				
			}
			else{
				rotando = false;
				tiempo = 0;
				direccion = 0;
			}
		}
	}

}
