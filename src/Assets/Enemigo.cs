using UnityEngine;

/// <summary>
/// Enemy. It walks at the heart until a Bueno collides with it, then trades hits in a 2-second
/// cycle.
/// </summary>
public class Enemigo : MonoBehaviour 
{
	public GameObject AMatar;				//Este es el objetivo principal
	//Stats
	public float Velocidad;             	//Velocidad
	public float Dano;                  	//Daño
	public float Vida;						//Vida
	public int Tipo;						//Tipo
	private bool Ataque;					//Esto es para saber si esta atacando
	public GameObject Nemesis;				//Este es el nemesis
	public float  AtaqueTiempo = 0;				//Esto es el tiempo de ataque
	private bool Preparado = false;			//Esto es para no hacer que ataque tan rapido
	private bool MaloPelea = false;			//Esto es para saber quien le pego al otro primero
	internal bool Marcado = false;			//Esto es para saber si la unidad te esta atacando
		
	
	// Use this for Main filling
	public virtual void Awake () 
	{	

		// An object named "Corazon" must exist when this is instantiated, or LookAt gets a null.
		AMatar = GameObject.Find("Corazon");		//Buscamos el corazón y lo ponemos como enemigo
		transform.LookAt(AMatar.transform);			//Y lo miramos
	}
	
	// Use this for Main Start
	public virtual void Start () 
	{
	}
	
	public virtual void OnCollisionEnter(Collision C)    //Si Choca con una unidad le pegan y se convierte en su Nemesis
	{
		// Keeps the first Bueno it meets. Later collisions are ignored until that one is gone.
		if(Nemesis == null && C.collider.tag == "Bueno")
			Nemesis = C.gameObject;
	}	
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Only upward velocity is zeroed, so bumps can't lift the enemy while falling stays free.
		if(rigidbody.velocity.y > 0)                //Si rebota hacia arriba se regresa abajo
		{
			rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
		}

		if(Nemesis == null)                         //Si no hay nemesis va hacia el objetivo y se mueve
		{
			transform.LookAt(AMatar.transform);
			transform.Translate(0, 0, Time.deltaTime * Velocidad);
			animation.Play("caminar", PlayMode.StopAll);
		}
		else                                        //Si no mira a su nemesis
		{			
			transform.LookAt(Nemesis.transform);
			
			// Between 1 and 1.1 s the enemy strikes once; MaloPelea keeps it to one strike per
			// cycle. A frame longer than 0.1 s can skip the window. At 2 s the unit strikes back
			// and the cycle restarts.
			if(AtaqueTiempo < 1.1f && AtaqueTiempo > 1)
			{
				if(!MaloPelea)
				{
					if(Nemesis.GetComponent<Buenos>().Tipo != 3)         //Si le pega a la unidad muerta no hace la animación
						Nemesis.animation.Play("atacado");               //Si no le hacemos la animación de ataque
					animation.Play("atacar");                            //Hacemos la animación de ataque
                    // With Dano 5 against Vida 12, the unit goes to 7, then 2, and is destroyed on
                    // the third hit.
                    if(Nemesis.GetComponent<Buenos>().Vida - Dano <= 0)//QUITAMOS VIDA A LA UNIDAD SI LLEGA A 0 LA MATAMOS
					{
                        Destroy(Nemesis);		
						Nemesis = null;
						Marcado = false;
					}
					else
                        Nemesis.GetComponent<Buenos>().Vida = Nemesis.GetComponent<Buenos>().Vida - Dano;//QUITAMOS VIDA NORMAL
					MaloPelea = true;
				}
			}
			else if(AtaqueTiempo >= 2)  
			{             
				//no pasa nada lo hacemos para iniciar el ciclo de 2 segundos desde que pasa  1 necesario para que llegue hasta 2
				if(Nemesis.GetComponent<Buenos>().Tipo != 3)//Si le pega a la unidad muerta no hace la animación
					Nemesis.animation.Play("atacar");//Si no le hacemos la animación de ataque
				animation.Play("atacar");            //Hacemos la animación de ataque

				if(Vida - Nemesis.GetComponent<Buenos>().Dano <= 0)//QUITAMOS VIDA AL MALO SI LLEGA A 0 LA MATAMOS
					Destroy(this.gameObject);

				else
					Vida = Vida - Nemesis.GetComponent<Buenos>().Dano;//SI NO SE LE QUITA SU VIDA CORRESPONDIENTE
				MaloPelea = false;
				AtaqueTiempo = 0;
			}
			// The timer runs only while there is a Nemesis. It is not reset when that Nemesis
			// dies.
			AtaqueTiempo = AtaqueTiempo + Time.deltaTime;
		}
	}
}
