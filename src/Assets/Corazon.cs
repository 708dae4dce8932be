using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game controller on the heart. It spawns waves, counts oxygen and lives, places and rotates
/// units, and draws the HUD.
/// </summary>
public class Corazon : MonoBehaviour 
{	
	public GameObject[] Instanciadores;      //Este es los puntos donde aparecen
	public GameObject[] Buenos;			     //Este son las unidades que se ponen
	public float  Tiempo = 0;                           //Este es el contador de tiempo
	public int ActualI;					     //Este es el actual
	public GameObject[] Enemigo;             //Este son los enemigos
	public Texture2D[] Texturas;		     //Estas con las texturas
	public bool Poner = false;		         //Esto es para saber si le dimos click
	public float  MsgTiempo = 0;	                 //Contador de tiempo para mensaje de error
	public string MsgErrorDPText = "No puedes poner anticuerpos aqui";	//Este es el texto del error
	public bool MsgErrorDP = false;	         //Esto es si han poner veas unidad ahi
	public int BuenosI = 0;					 //Este es el bueno que se esta poniendo
	private int Nivel = 1;                   //Este el nivel de horda
	public int Vida = 10;					 //Estas es su vida
	private int Sacados = 0;					 //Este son los que han salido en cada nivel
	private int TopeNivel= 7;				 //Este es el tope del nivel
	public int Puntos = 10;					 //Estos son los puntos para poner unidades (OXIGENO)
	public float  TiempoOxi = 0;				 //Estos son los puntos que te da por cada iteración de tiempo
	public float Velocidad = 0.1f;			 //Esta es la velocidad del latido
	private bool Candado;					 //Esto es para sincronizar las condicionales
	private float  MsgTH = 0;					 //Contador de tiempo para nivel
	private bool MsgHorda = false;			 //Esto es para hacer pasar el mensaje de nivel
	
	public virtual void Start () 
	{	
		// Needs a clip named "latir". Each hit adds 0.1 to its speed, so from 0.1, three hits give
		// 0.4.
		animation["latir"].speed = Velocidad;//Iniciamos con la velocidad
	}
	
	public virtual void Espera ()//Esto hace que espere a que mueran los enemigos
	{
		MsgHorda = true;
	}
	
	public virtual void Update () 
	{
		// Outside placement mode, a left click turns every "Buenos 1(Clone)" within 0.1 of the
		// clicked point by 45 degrees. Layer mask 1 checks only the Default layer.
		if(!Poner)				 //Esto es para rotar las antitoxinas
		{
			if(Input.GetButtonDown("Fire1"))
			{
				Vector3 posicion = PonerPos(Input.mousePosition);
				posicion.y = 1;
				Collider[] Tocones = Physics.OverlapSphere(posicion, .1f, 1);
				foreach(Collider  Tocon in Tocones)
					if(Tocon.name == "Buenos 1(Clone)")
						Tocon.transform.Rotate(0,45,0);	
			}
		}
		// The right button cancels placement at any time.
		if(Input.GetAxis("Fire2") != 0) //ESto es para poner o no poner
			Poner = false;		
		// Adds 40 oxygen each time the timer reaches 4 s. The timer is set back to 0, so from 10
		// points, three payouts give 130.
		if(TiempoOxi >= 4)//este es el tiempo que ganas oxigeno
		{
			Puntos = Puntos +40;
			TiempoOxi = 0;
		}
		TiempoOxi = TiempoOxi + Time.deltaTime; //Incremento del contador del tiempo del oxigeno


		// One spawn step every 1.5 s. Wave N releases TopeNivel * N enemies: 7, 14, 21, 28, then
		// 35. Instanciadores needs at least 8 entries because spawn points cycle with ActualI % 8.
		if(Tiempo >= 1.5f)// este es el tiempo en que se sacan niveles de horda
		{
			GameObject[] Enemis;
			Debug.Log(Tiempo);
			//NIVEL1
			if(Nivel == 1)
			{
				// ActualI % 1 is always 0, so wave 1 uses only Enemigo[0].
				if(Sacados < TopeNivel * Nivel)//CREAR ENEMIGOS
					Instantiate(Enemigo[ActualI % Nivel], Instanciadores[ActualI % 8].transform.localPosition, Quaternion.identity);
					Sacados++;  //GUARDA A LOS ENEMIGOS QUE YA HAN SALIDO Y TE DICE SI YA SACASTE A TODOS PARA PONERTE EN MODO DE ESPERA
				if(Sacados >= TopeNivel * Nivel)
				{
					// The countdown starts only when no tagged enemy is left. This check repeats
					// every 1.5 s until it does.
					Enemis = GameObject.FindGameObjectsWithTag("Enemigo");
					if(Enemis.Length == 0 && !Candado)
						Espera();
				}
			}
			//NIVEL2
			if(Nivel == 2)
			{
				// Wave 2 alternates Enemigo[0] and Enemigo[1].
				if(Sacados < TopeNivel * Nivel)//CREAR ENEMIGOS
					Instantiate(Enemigo[ActualI % Nivel], Instanciadores[ActualI % 8].transform.localPosition, Quaternion.identity);
					Sacados++;  //GUARDA A LOS ENEMIGOS QUE YA HAN SALIDO Y TE DICE SI YA SACASTE A TODOS PARA PONERTE EN MODO DE ESPERA
				if(Sacados >= TopeNivel * Nivel)
				{
					Enemis = GameObject.FindGameObjectsWithTag("Enemigo");
					if(Enemis.Length == 0 && !Candado)
						Espera();
				}				
			}
			//NIVEL3
			if(Nivel == 3)
			{
				// Wave 3 uses only Enemigo[1].
				if(Sacados < TopeNivel * Nivel)//CREAR ENEMIGOS
					Instantiate(Enemigo[1], Instanciadores[ActualI % 8].transform.localPosition, Quaternion.identity);
					Sacados++;  //GUARDA A LOS ENEMIGOS QUE YA HAN SALIDO Y TE DICE SI YA SACASTE A TODOS PARA PONERTE EN MODO DE ESPERA
				if(Sacados >= TopeNivel * Nivel)
				{
					Enemis = GameObject.FindGameObjectsWithTag("Enemigo");
					if(Enemis.Length == 0 && !Candado)
						Espera();
				}				
			}
			//NIVEL4
			if(Nivel == 4)
			{
				// Wave 4 alternates Enemigo[1] and Enemigo[2], so Enemigo needs at least 3
				// entries.
				if(Sacados < TopeNivel * Nivel)//CREAR ENEMIGOS
					Instantiate(Enemigo[ActualI % 2 + 1 ], Instanciadores[ActualI % 8].transform.localPosition, Quaternion.identity);
					Sacados++;  //GUARDA A LOS ENEMIGOS QUE YA HAN SALIDO Y TE DICE SI YA SACASTE A TODOS PARA PONERTE EN MODO DE ESPERA
				if(Sacados >= TopeNivel * Nivel)
				{
					Enemis = GameObject.FindGameObjectsWithTag("Enemigo");
					if(Enemis.Length == 0 && !Candado)
						Espera();
				}				
			}
			//NIVEL5
			if(Nivel == 5)//ULTIMO NIVEL
			{
				// The last wave cycles through Enemigo[0..2]. When it is cleared, the win scene
				// loads instead of another countdown.
				if(Sacados < TopeNivel * Nivel) //CREAR ENEMIGOS
					Instantiate(Enemigo[ActualI % 3], Instanciadores[ActualI % 8].transform.localPosition, Quaternion.identity);
					Sacados++;  //GUARDA A LOS ENEMIGOS QUE YA HAN SALIDO Y TE DICE SI YA SACASTE A TODOS PARA PONERTE EN MODO DE ESPERA
				if(Sacados >= TopeNivel * Nivel)
				{
					Enemis = GameObject.FindGameObjectsWithTag("Enemigo");
					if(Enemis.Length == 0 && !Candado)
						StartCoroutine(Ganaste()); 
				}				
			}
			// ActualI is never reset, so each wave continues the spawn-point and enemy rotation
			// from where the previous one stopped.
			ActualI++;         // AUMENTAMOS 1 VALOR A EL ACTUAL PARA MANEJAR LAS POSICIONES QUE YA CONOCEMOS
			Tiempo = 0;        // REESTABLECOMOS PARA VOLVER A CONTARLO
		}
		
		Tiempo = Tiempo + Time.deltaTime; // SE AUMENTA EL INCREMENTO PARA CUANDO LLEGUE A 1.5 SE SAQUE AL SIGUIENTE ENEMIGO DE LA HORDA A PARTIR DEL NIVEL
		if(Poner)				 //Funcion para poner bueno
			Pon();
		
	}
	
	/// <summary>
	/// Loads scene index 5 after a 4-second wait.
	/// </summary>
	public  IEnumerator Ganaste()  //ESTO ES LO QUE PASA AL GANAR
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel (5);
	}

	/// <summary>
	/// Any object tagged Enemigo that touches the heart costs one life and is destroyed. On the
	/// last life, Vida is not lowered; the loss scene loads 4 s later.
	/// </summary>
	public virtual void OnCollisionEnter(Collision C)      //Aqui es cuando el corazon recibe un golpe
	{
		if(C.collider.tag == "Enemigo")
		{
			if(Vida - 1 <= 0)            //Si la vida se acaba se ejecuta la funcion perdio
				StartCoroutine(Perdio());
			else						//Si no se baja un punto de vida
				Vida = Vida -1;	
			animation["latir"].speed = animation["latir"].speed + 0.1f;      //Se aumenta la frecuencia de latido cosa que parece alarmante
			Destroy(C.gameObject);       //Se mata al enemigo
		}
	}
	
	public  IEnumerator Perdio() //ESTO ES LO QUE PASA AL PERDER
	{
		yield return new WaitForSeconds(4);
		Application.LoadLevel (4);
	}
	
	
	public virtual void Pon()   //ESTA ES LA FUNCIÓN PARA PONER LOS BUENOS
	{
		// Clicks are accepted with at least 25 points, the lowest price. OnGUI only offers a unit
		// whose own price is affordable.
		if(Input.GetButtonDown("Fire1") && Puntos >= 25)//Si se le da click y si tiene los puntos para poner los anticuerpos
		{
			Vector3 posicion = PonerPos(Input.mousePosition); //Esto es la posición donde se va a poner te manda la posicionn del mouse dentro del nivel
			posicion.y = 1;                                   //Esto es para que no caiga el punto
			// Any collider within 0.2 of the point that is not tagged Escenario blocks placement.
			Collider[] ObCerca = Physics.OverlapSphere(posicion, .2f, 1);         //Aqui te manda todo lo que choca con la esfera
			foreach(Collider OC in ObCerca)
			{
				if(OC.tag != "Escenario")                                          //Si choca con algo que no sea un escenario  o sea una antitoxina
				{
					MsgErrorDP = true;                                          //Se activa el mensaje de error
					break;                                                      //Te sale
				}
			}


			// MsgErrorDP also blocks placement, so clicks are refused until OnGUI clears the
			// message after its 2-second display.
			if(!MsgErrorDP)                                                   //Si no hay mensaje  de error
			{
				// Prices 25, 40 and 60 must match the labels and thresholds drawn in OnGUI.
				switch (BuenosI) {  //Dependiendo de los puntos te resta los puntos para ese anticuerpo
					case 0:
						Puntos -= 25;
						break;
					case 1:
						Puntos -= 40;
						break;
					case 2:
						Puntos -= 60;
						break;
					default:
						break;
				}
				Instantiate(Buenos[BuenosI], posicion, Quaternion.identity);       //Te lo instancia
				// One unit per purchase. Placing another needs a new button press.
				Poner =false;                                           //No lo pongas compilador
			}
		}
		
	}	
	
	/// <summary>
	/// Uses the first collider hit by the camera ray. With no hit, uses the point where the ray
	/// crosses y = 0: origin y 10 and direction y -0.5 give dist 20.
	/// </summary>
	public virtual Vector3 PonerPos(Vector2 screenPos) //Esta función es para convertir la posición del mouse a punto en la escena
	{
	    Ray ray = Camera.main.ScreenPointToRay(screenPos);
	 	RaycastHit hit = new RaycastHit();
		Vector3 worldPos;
 
	    if (Physics.Raycast(ray, out hit)) 
		{
			worldPos = hit.point;
		} else {
	        float dist = -ray.origin.y / ray.direction.y;
	        Debug.DrawRay(Camera.main.transform.position, ray.GetPoint(dist), Color.green, 50.0f,false);
	        worldPos = ray.GetPoint(dist);
		}
		return worldPos;
	}
	
	public virtual void OnGUI() //Esto es la información de la GUI
	{
		if(Poner)//Si te dieron click en los botones
		{
			//Le ponemos la imagen de la textura
			Rect r = new Rect(Input.mousePosition.x - Texturas[BuenosI].width / 8, Screen.height - Input.mousePosition.y - Texturas[BuenosI].height / 8, Texturas[BuenosI].width / 4, Texturas[BuenosI].height / 4);
		    GUI.DrawTexture(r, Texturas[BuenosI]);
		}
		GUI.Box (new Rect (Screen.width - 170,100,130,30), ("Oxigeno: "+Puntos));       //Dibujamos la caja del dinero
		GUI.Box (new Rect (Screen.width - 170,130,130,30), ("Vida: "+Vida));       //Dibujamos la caja de la vida
		if(Puntos >= 25)// Si tienes los puntos para comprar el anticuerpo bueno
		{
			GUI.Box (new Rect (Screen.width - 190,60,50,20), ("25"));     // Le ponemos el precio
			if (GUI.Button(new Rect(Screen.width - 190,10,50,50), Texturas[0] ))//Mandamos a llamar el botón con la funcion y la Guía obviamente
			{
				Poner = true;
				BuenosI = 0;
			}
		}
		if(Puntos >= 40)// Si tienes los puntos para comprar el anticuerpo bueno
		{
			GUI.Box (new Rect (Screen.width - 130,60,50,20), ("40"));
			if (GUI.Button(new Rect(Screen.width - 130,10,50,50), Texturas[1] ))
			{
				Poner = true;
				BuenosI = 1;
			}
		}
		if(Puntos >= 60)// Si tienes los puntos para comprar el anticuerpo bueno
		{
			GUI.Box (new Rect (Screen.width - 70 ,60,50,20), ("60"));
			if (GUI.Button(new Rect(Screen.width - 70,10,50,50), Texturas[2] ))
			{
				Poner = true;
				BuenosI = 2;
			}
		}
		if(MsgErrorDP)//Si el mensaje esta activado
		{
			if(MsgTiempo <= 2)//Mientras no pasen 2 segundos
				GUI.TextArea(new Rect(Screen.width/2 - 120, Screen.height /2 - 50, 210 , 30), MsgErrorDPText, 100);//Dibujamos el mensaje
			else
			{
				MsgTiempo = 0;//Si ya pasaron reestablecemos el tiempo y se apaga el mensaje
				MsgErrorDP = false;
			}
			MsgTiempo += Time.deltaTime;//Incremamos el tiempo
		}
		if(MsgHorda)//Si esta activo el mensaje
		{
			// Shows the coming wave and the seconds left. When it ends, it gives 2 lives, raises
			// Nivel and resets Sacados, which lets the next wave's spawn branch run.
			if(MsgTH <= 29)//Mientras no pasen 29 segundos
				GUI.TextArea(new Rect(Screen.width/2 - 75, Screen.height /2 - 50, 150 , 50), "Holeada: " + (Nivel + 1) + "\nEmpieza en: " + (30 - MsgTH) , 200);// Dibujamos el mensaje
			else
			{
				MsgTH = 0;                    //Reestablecemos el tiempo
				MsgHorda = false;             //Apagamos el mensaje
				Vida = Vida +2;                //Recompensa por ganar un nivel(te ahorras una vida volando para arriba pml)
				Nivel++;                      //Aumentamos el nivel
				Sacados = 0;                  //Y reestablecemos los que van a salir en el siguiente nivel		
			}
			MsgTH = MsgTH + Time.deltaTime;		      	//Incremamos el tiempo
		}
	}
}
