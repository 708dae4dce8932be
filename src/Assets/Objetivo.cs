using UnityEngine;

public class Objetivo : MonoBehaviour 
{
	public GameObject Cor;			//Este es el archivo del corazon lo busca en awake
	
	// Use this for Main filling
	public virtual void Awake () 
	{	

		// Needs an object named "C" that carries a Corazon.
		Cor = GameObject.Find("C");//Lo iniciamos
	}
	
	/// <summary>
	/// Same rule as Corazon's collision: one life per enemy, and the last life starts Perdio
	/// instead of reaching 0.
	/// </summary>
	public virtual void OnCollisionEnter(Collision C)			//Choca con el enemigo  y le quita vida
	{
		if(C.collider.tag == "Enemigo")
		{
			if(Cor.GetComponent<Corazon>().Vida - 1 <= 0)       //Si  es el ultimo se pierde
				Cor.GetComponent<Corazon>().StartCoroutine(Cor.GetComponent<Corazon>().Perdio());
			else
				Cor.GetComponent<Corazon>().Vida = Cor.GetComponent<Corazon>().Vida - 1;	//Si no se restan los puntos de vida
			Cor.GetComponent<Corazon>().animation["latir"].speed = Cor.GetComponent<Corazon>().animation["latir"].speed + 0.1f;   //Se le aumenta la velocidad a el latido spara aparentar
			Destroy(C.gameObject);    //Se destruye
		}
	}
}
