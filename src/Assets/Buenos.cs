using UnityEngine;

/// <summary>
/// Allied unit. It walks toward the nearest unmarked object tagged searchTag and stands still while
/// Ataque is set.
/// </summary>
public class Buenos : MonoBehaviour 
{

	public string searchTag = "Enemigo";  		//Este es el tag del objeto que busca
	public float BusquedaTiempo = 1;			//Este es el tiempo en el que busca
	
	private Transform Objetivo;					//Este es el objetivo que busca
	//Stats
	public float Velocidad;              		//Este es la velocidad
	public float Dano;                 			//Este es el daño que hace
	public float Vida;             				//Estos es la vida que tiene
	public int Tipo;               				//Este es el tipo de soldado
	public bool Ataque;							//Esta para saber si esta atacando
	public float AtaqueTime;                    //Este es el tiempo que pasa entre cada ataque
	public GameObject Nemesis;					//Este es el enemigo que le esta pegando
	public bool Preparado;						//Para que no ataque tan rapido
	// Use this for initialization
	public virtual void Start () {	
	}
	
	// Use this for Main filling
	public virtual void Awake () {	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Only the height is clamped, to 0.1, so physics pushes can't sink the unit below the
		// floor. Upward movement is not limited.
		if(transform.localPosition.y <= .1f) //Si le cae no lo deja caer
			transform.localPosition = new Vector3(transform.localPosition.x, .1f, transform.localPosition.z);
		
		
		// Ataque is cleared only here, once Nemesis is gone (a destroyed object compares equal to
		// null in Unity). The unit walks again the frame after its attacker dies.
		if(Nemesis == null)//Si no hay enemigo lo deja de Ataque
			Ataque = false;		
		else                //Si no gira el soldado para que vea al enemigo
			if(Tipo != 3)
				transform.LookAt(Nemesis.transform);
			
		if(Objetivo != null) 					//Si hay un objetivo
		{	
			if(!Ataque)							//Si no esta atacando
			{
				if(Tipo != 3)                   //Si no es tipo 3 ve al objetivo
					transform.LookAt(Objetivo);         
				
				// Tipo 3 units never turn or move. They only hold the target picked by Cercano.
				if(Tipo != 3)                   //Si no es tipo 3 se mueve y pone la animación de caminar
				{
					transform.Translate(0, 0, Time.deltaTime * Velocidad);
					animation.Play("caminar", PlayMode.StopSameLayer);			
				}
			}				
		}	
		else                                    //Si no hay objetivo lo busca
			Buscar();
	}

	
	public virtual void OnCollisionEnter(Collision C)
	{
		if(C.collider.tag == "Enemigo")           //Si choca con algo que tenga el tag de Enemigo este sera su Nemesis y lo atacara
		{
			Nemesis = C.gameObject;
			Ataque = true;
			// Moves the enemy one unit back along its own forward axis.
			Nemesis.transform.Translate(0,0,-1);  //El enemigo se regresa 1 para verse mas real los golpes
		}
	}
	
	public virtual void Buscar()              	//Esto es para buscar el objetivo
	{
		Objetivo = Cercano();
	}                               
	
	/// <summary>
	/// Returns the closest tagged object whose Enemigo.Marcado is false, or null. Every tagged
	/// object must carry an Enemigo component. Buscar calls this every frame while there is no
	/// target.
	/// </summary>
	public virtual Transform Cercano() 			//Este el código para buscar el objetivo más cercano
	{
        float minimaDistancia = float.PositiveInfinity;
		GameObject[] Targets = GameObject.FindGameObjectsWithTag(searchTag);
		Transform busqueda = null;
		foreach (GameObject target in Targets)
		{
			float dist = Vector3.Distance(target.transform.position, transform.position);
			if (dist < minimaDistancia)
			{
				if(!target.GetComponent<Enemigo>().Marcado)
				{
					busqueda = target.transform;
					minimaDistancia = dist;
				}
			}
		}
		if(busqueda != null)
		{
			// Marking stops other units from choosing the same enemy. Tipo 3 leaves it unmarked.
			if(Tipo != 3)
				busqueda.GetComponent<Enemigo>().Marcado = true;
			return busqueda;
		}
		else
			return null;
	}
	
	public virtual void SiTePego() //Este para el glow cuando pegan
	{
		animation.Play("atacado", PlayMode.StopSameLayer);
	}
	
	public virtual void GolpeEpico()// Este es para el glow cuando no pegan
	{
		if(Tipo != 3)
			transform.animation.Play("atacado");
	}
}
