// Anfitrion: hace la parte de Unity que aqui no hay. Construye cada escena con las clases del juego,
// toma cada linea de la entrada como un cuadro y muestra lo que se ve en la pantalla.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// Scene 0 is the selection scene. Construir begins with Motor.Limpiar, which also resets the quit
// flag and any pending level.
Anfitrion.Construir(0);
// Reading stops at the end of input, or once a script has called Application.Quit; the wait loop
// in Entrada checks the same flag.
for (string linea; !Application.Salir && (linea = Console.ReadLine()) != null;)
	Console.Write(Anfitrion.Entrada(linea) ? Anfitrion.Pantalla() : "No se que es: " + linea + "\n");
if (Application.Salir)
	Console.WriteLine("Salir");

public static class Anfitrion
{
	/// <summary>
	/// Index of the scene built last, printed at the top of every screen.
	/// </summary>
	public static int Escena;

	// Las escenas que cargan los scripts: 0 seleccion, 1 juego, 2 instrucciones, 3 creditos, 4 perdiste, 5 ganaste
	public static void Construir(int n)
	{
		Motor.Limpiar();
		Escena = n;
		// With 0.02 seconds per frame, "wait 1" runs 50 frames.
		Time.deltaTime = 0.02f;
		// Camera.ScreenPointToRay and GUI.Button read this size, and the button flips y against
		// the height.
		Screen.width = 800;
		Screen.height = 600;
		if (n == 0)
		{
			var centro = new GameObject("Centro");
			var camara = Camara(new Vector3(0, 2, -10));
			camara.AddComponent<MoverSeleccion>();
			camara.AddComponent<MirarFijo>().target = centro.transform;
			camara.AddComponent<MiraCamara>().Objetivo = centro.transform;
		}
		else if (n == 1)
			Juego();
		else if (n == 2)
			new GameObject("Menu").AddComponent<Menu>();
		else
			new GameObject("Regresar").AddComponent<Regresar>();
		// Scenes 3, 4 and 5 all go through the else branch above, so scene 3 gets both Regresar
		// and Volver.
		if (n == 3)
			new GameObject("Volver").AddComponent<Volver>().btnTexture = new Texture2D(100, 100) { name = "Volver" };
	}

	// El corazon, los ocho puntos de donde salen, los prefabs y la camara arriba
	static void Juego()
	{
		var c = new GameObject("C");
		c.AddComponent<Animation>().Play("latir");
		c.AddComponent<Collider>();
		var corazon = c.AddComponent<Corazon>();
		var objetivo = new GameObject("Corazon");
		objetivo.AddComponent<Collider>().radius = 1.5f;
		objetivo.AddComponent<Objetivo>();
		corazon.Instanciadores = Enumerable.Range(0, 8).Select(i => new GameObject("Instanciador " + i)).ToArray();
		// Eight points on a circle of radius 9 in the XZ plane, 45 degrees apart; i = 1 gives
		// about (6.4, 0, 6.4).
		for (int i = 0; i < 8; i++)
			corazon.Instanciadores[i].transform.position = new Vector3(9 * MathF.Cos(i * MathF.PI / 4), 0, 9 * MathF.Sin(i * MathF.PI / 4));
		corazon.Enemigo = new[] { Malo(1, 1, 1, 2), Malo(2, 1.5f, 2, 4), Malo(3, 0.8f, 3, 6) };
		corazon.Buenos = new[] { Bueno(1, 2, 2, 3), Bueno(2, 3, 4, 6), Bueno(3, 0, 6, 12) };
		corazon.Texturas = Enumerable.Range(1, 3).Select(i => new Texture2D(64, 64) { name = "Buenos " + i }).ToArray();
		// Turned 90 degrees about x at height 20, so it looks down on the board.
		Camara(new Vector3(0, 20, 0)).transform.Rotate(90, 0, 0);
	}

	static GameObject Camara(Vector3 posicion)
	{
		// The tag is how Camera.main finds it.
		var camara = new GameObject("Main Camera") { tag = "MainCamera" };
		camara.AddComponent<Camera>();
		camara.transform.position = posicion;
		return camara;
	}

	static GameObject Malo(int tipo, float velocidad, float dano, float vida)
	{
		var g = Motor.Prefab("Enemigo " + tipo);
		g.tag = "Enemigo";
		var e = g.AddComponent<Enemigo>();
		e.Tipo = tipo;
		e.Velocidad = velocidad;
		e.Dano = dano;
		e.Vida = vida;
		g.AddComponent<Rigidbody>();
		g.AddComponent<Animation>();
		g.AddComponent<Collider>();
		return g;
	}

	static GameObject Bueno(int tipo, float velocidad, float dano, float vida)
	{
		var g = Motor.Prefab("Buenos " + tipo);
		g.tag = "Bueno";
		var b = g.AddComponent<Buenos>();
		b.Tipo = tipo;
		b.Velocidad = velocidad;
		b.Dano = dano;
		b.Vida = vida;
		g.AddComponent<Animation>();
		// Good units get a collider of radius 1 instead of the default 0.5, and no Rigidbody,
		// unlike enemies.
		g.AddComponent<Collider>().radius = 1;
		return g;
	}

	// Una linea: un cuadro con esa entrada, o "wait T": T segundos de cuadros sin entrada
	public static bool Entrada(string linea)
	{
		// Repeated spaces are dropped. A blank line leaves p empty, so p[0] throws
		// IndexOutOfRangeException and the line is rejected.
		var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (p[0])
			{
				case "space":
				case "left":
				case "right":
					Input.Tecla = p[0];
					break;
				case "click":
					// "click x y" takes pixels with y measured from the bottom; Boton 0 is what
					// GetButtonDown("Fire1") checks.
					Input.mousePosition = new Vector3(Numero(p[1]), Numero(p[2]), 0);
					Input.Boton = 0;
					break;
				case "rclick":
					Input.Boton = 1;
					break;
				case "wheel":
					Input.Rueda = Numero(p[1]);
					break;
				case "wait":
					// "wait 0.5" rounds 0.5 / 0.02 to 25 frames, with no input set. A zero or
					// negative time runs none but still counts as valid.
					for (int i = (int)MathF.Round(Numero(p[1]) / Time.deltaTime); i > 0 && !Application.Salir; i--)
						Cuadro();
					return true;
				default:
					return false;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			return false;
		}
		Cuadro();
		return true;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under any locale.
	/// </summary>
	static float Numero(string texto) => float.Parse(texto, CultureInfo.InvariantCulture);

	// Al final del cuadro se carga el nivel pedido
	static void Cuadro()
	{
		Motor.Cuadro();
		// Input is cleared after each frame, so a key or click lasts exactly one frame.
		Input.Tecla = null;
		Input.Boton = -1;
		Input.Rueda = 0;
		// The level loads only after the whole frame has run. Limpiar then sets NivelPendiente
		// back to -1, so the new level is not loaded a second time.
		if (Application.NivelPendiente >= 0)
			Construir(Application.NivelPendiente);
	}

	public static string Pantalla()
	{
		var s = new StringBuilder("Escena " + Escena + "\n");
		// Log lines are shown once and then dropped. GUI output stays until the next frame clears
		// it, and is empty right after a level change.
		foreach (var l in Debug.Lineas)
			s.Append("Log: " + l + "\n");
		Debug.Lineas.Clear();
		foreach (var d in GUI.Dibujado)
			s.Append(d + "\n");
		var camara = Camera.main;
		if (camara)
			s.Append("Camara " + camara.transform.position + " fov " + camara.fieldOfView.ToString(CultureInfo.InvariantCulture) + "\n");
		foreach (var g in GameObject.FindGameObjectsWithTag("Enemigo").Concat(GameObject.FindGameObjectsWithTag("Bueno")))
			s.Append(g.name + " " + g.transform.position + "\n");
		return s.ToString();
	}
}
