// Stand-in for the Unity engine, not Unity's code: the frame loop that a host drives (messages, coroutines,
// destroy) and the physics of spheres (collisions, OverlapSphere, Raycast).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
	// Lo que el anfitrion usa para mover el motor
	public static class Motor
	{
		class Rutina
		{
			public MonoBehaviour dueno;
			public IEnumerator pasos;
			public float espera;
		}

		internal static List<GameObject> escena = new List<GameObject>();
		internal static List<Object> porDestruir = new List<Object>();
		static List<Rutina> rutinas = new List<Rutina>();
		static HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();

		public static GameObject Prefab(string name) => new GameObject(name, false);

		// Quita todos los objetos de la escena
		public static void Limpiar()
		{
			escena.Clear();
			porDestruir.Clear();
			rutinas.Clear();
			contactos.Clear();
			GUI.Dibujado.Clear();
			Application.NivelPendiente = -1;
			Application.Salir = false;
		}

		// Un cuadro: Start, choques, Update, corrutinas, OnGUI y al final lo destruido
		public static void Cuadro()
		{
			GUI.Dibujado.Clear();
			foreach (var b in Comportamientos().Where(b => !b.iniciado))
			{
				b.iniciado = true;
				b.Enviar("Start", null);
			}
			Choques();
			foreach (var b in Comportamientos())
				b.Enviar("Update", null);
			foreach (var r in rutinas.ToList())
				if (!r.dueno.Vivo || (r.espera -= Time.deltaTime) <= 0 && !Avanza(r))
					rutinas.Remove(r);
			foreach (var b in Comportamientos())
				b.Enviar("OnGUI", null);
			foreach (var o in porDestruir)
			{
				o.destruido = true;
				escena.Remove(o as GameObject);
			}
			porDestruir.Clear();
		}

		// Corre hasta el primer yield
		internal static void Corrutina(MonoBehaviour dueno, IEnumerator pasos)
		{
			var r = new Rutina { dueno = dueno, pasos = pasos };
			if (Avanza(r))
				rutinas.Add(r);
		}

		static bool Avanza(Rutina r)
		{
			if (!r.pasos.MoveNext())
				return false;
			r.espera = (r.pasos.Current as WaitForSeconds)?.segundos ?? 0;
			return true;
		}

		static List<MonoBehaviour> Comportamientos() => escena.SelectMany(g => g.componentes).OfType<MonoBehaviour>().ToList();
		internal static List<Collider> Colliders() => escena.SelectMany(g => g.componentes).OfType<Collider>().Where(c => c.Vivo).ToList();

		// OnCollisionEnter a los dos cuando empiezan a tocarse, una vez hasta que se separan
		static void Choques()
		{
			var cs = Colliders();
			var ahora = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
					if (Vector3.Distance(cs[i].transform.position, cs[j].transform.position) < cs[i].radius + cs[j].radius)
					{
						ahora.Add((cs[i], cs[j]));
						if (contactos.Contains((cs[i], cs[j])))
							continue;
						cs[i].gameObject.Enviar("OnCollisionEnter", new Collision(cs[j]));
						cs[j].gameObject.Enviar("OnCollisionEnter", new Collision(cs[i]));
					}
			contactos = ahora;
		}
	}

	// Todo collider es una esfera
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider.gameObject;

		internal Collision(Collider otro)
		{
			collider = otro;
		}
	}

	public static class Physics
	{
		// Todo esta en la capa 0
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
			Motor.Colliders().Where(c => (layerMask & 1) != 0 && Vector3.Distance(position, c.transform.position) < radius + c.radius).ToArray();

		// La esfera mas cercana a lo largo del rayo
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float cerca = float.PositiveInfinity;
			foreach (var c in Motor.Colliders())
			{
				var oc = (ray.origin - c.transform.position).n;
				float b = Num.Vector3.Dot(oc, ray.direction.n);
				float d = b * b - oc.LengthSquared() + c.radius * c.radius;
				float t = -b - MathF.Sqrt(d);
				if (d >= 0 && t > 0 && t < cerca)
				{
					cerca = t;
					hitInfo.point = ray.GetPoint(t);
				}
			}
			return cerca < float.PositiveInfinity;
		}
	}
}
