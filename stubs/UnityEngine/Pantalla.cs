// Stand-in for the Unity engine, not Unity's code: camera, input, time, screen, levels, GUI, animation and log.
// Nothing is rendered: the GUI and the log keep what was drawn or written for the host to show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Camera : Component
	{
		public float fieldOfView = 60;
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);
		public static Camera mainCamera => main;

		// Rayo en perspectiva desde la camara por ese pixel
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = MathF.Tan(fieldOfView * MathF.PI / 360);
			var d = new Num.Vector3((2 * position.x / Screen.width - 1) * t * Screen.width / Screen.height, (2 * position.y / Screen.height - 1) * t, 1);
			return new Ray(transform.position, Vector3.De(Num.Vector3.Transform(d, transform.rotation.q)));
		}
	}

	// La entrada de un cuadro, que pone el anfitrion, como la da el input manager de Unity
	public static class Input
	{
		public static string Tecla;
		public static int Boton = -1;
		public static float Rueda;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(string name) => Tecla == name;
		public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && Boton == 0;

		public static float GetAxis(string axisName) => axisName switch
		{
			"Jump" => Tecla == "space" ? 1 : 0,
			"Horizontal" => Tecla == "left" ? -1 : Tecla == "right" ? 1 : 0,
			"Fire2" => Boton == 1 ? 1 : 0,
			"Mouse ScrollWheel" => Rueda,
			_ => 0
		};
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width, height;
	}

	// El anfitrion carga el nivel al final del cuadro, o termina
	public static class Application
	{
		public static int NivelPendiente = -1;
		public static bool Salir;

		public static void LoadLevel(int index) => NivelPendiente = index;
		public static void Quit() => Salir = true;
	}

	public static class GUI
	{
		public static List<string> Dibujado = new List<string>();

		public static void Box(Rect position, string text) => Dibujado.Add("Box " + position + " " + text);
		public static void DrawTexture(Rect position, Texture image) => Dibujado.Add("DrawTexture " + position + " " + image.name);

		public static string TextArea(Rect position, string text, int maxLength)
		{
			Dibujado.Add("TextArea " + position + " " + text.Replace("\n", " / "));
			return text;
		}

		// Verdadero si el boton izquierdo bajo en este cuadro dentro del rect (y desde arriba)
		public static bool Button(Rect position, Texture image)
		{
			Dibujado.Add("Button " + position + " " + image.name);
			return Input.GetButtonDown("Fire1") && position.Dentro(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum PlayMode
	{
		StopSameLayer,
		StopAll
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Component
	{
		public string clip;		// el que se esta tocando
		Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => estados.TryGetValue(name, out var e) ? e : estados[name] = new AnimationState();
		public void Play(string animation) => clip = animation;
		public void Play(string animation, PlayMode mode) => clip = animation;
	}

	// Cada linea queda para que el anfitrion la muestre
	public static class Debug
	{
		public static List<string> Lineas = new List<string>();

		public static void Log(object message) => Lineas.Add(Convert.ToString(message, CultureInfo.InvariantCulture));
		public static void LogError(object message) => Lineas.Add("Error: " + message);

		// Sin renderer no dibuja nada
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}
	}
}
