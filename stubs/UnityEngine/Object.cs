// Stand-in for the Unity engine, not Unity's code: objects, components, messages and transforms,
// only as far as src/Assets uses them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Num = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destruido;
		internal virtual bool Vivo => !destruido;
		static bool Vive(Object o) => !(o is null) && o.Vivo;

		// Un objeto destruido es null y false, como en Unity
		public static implicit operator bool(Object o) => Vive(o);
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || !Vive(a) && !Vive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		// Se destruye al final del cuadro
		public static void Destroy(Object obj) => Motor.porDestruir.Add(obj);

		// Copia el objeto, su tag y los valores de cada componente, lo pone en la escena y llama a Awake
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = (GameObject)original;
			var g = new GameObject(o.name + "(Clone)") { tag = o.tag };
			g.transform.position = position;
			g.transform.rotation = rotation;
			foreach (var c in o.componentes)
				if (!(c is Transform))
				{
					var copia = (Component)c.MemberwiseClone();
					copia.gameObject = g;
					g.componentes.Add(copia);
				}
			g.Enviar("Awake");
			return g;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> componentes = new List<Component>();
		bool enEscena;

		public GameObject(string name) : this(name, true)
		{
		}

		// Un prefab queda fuera de la escena: no recibe mensajes ni se encuentra
		internal GameObject(string name, bool enEscena)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (this.enEscena = enEscena)
				Motor.escena.Add(this);
		}

		public Animation animation => GetComponent<Animation>();
		public T GetComponent<T>() where T : Component => (T)componentes.Find(c => c is T);

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			componentes.Add(c);
			if (enEscena)
				(c as MonoBehaviour)?.Enviar("Awake", null);
			return c;
		}

		internal void Enviar(string mensaje, params object[] datos)
		{
			foreach (var c in componentes.ToArray())
				(c as MonoBehaviour)?.Enviar(mensaje, datos);
		}

		public static GameObject Find(string name) => Motor.escena.Find(g => g.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Motor.escena.FindAll(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Vivo => !destruido && gameObject.Vivo;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public Transform transform => gameObject.transform;
		public Animation animation => gameObject.animation;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool iniciado;

		// Los mensajes se buscan por nombre en cada script
		internal void Enviar(string mensaje, object[] datos)
		{
			// Message methods are called with exactly the arguments sent, so an OnCollisionEnter
			// declared without the Collision parameter throws here, whereas Unity also calls it
			// with no argument.
			var metodo = GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (metodo != null && Vivo)
				metodo.Invoke(this, datos);
		}

		public void StartCoroutine(IEnumerator routine) => Motor.Corrutina(this, routine);
	}

	public class WaitForSeconds
	{
		internal float segundos;

		public WaitForSeconds(float seconds)
		{
			segundos = seconds;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localPosition { get => position; set => position = value; }	// sin padres aqui

		public void Translate(float x, float y, float z) => position += Vector3.De(Num.Vector3.Transform(new Num.Vector3(x, y, z), rotation.q));

		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.q *= Num.Quaternion.CreateFromYawPitchRoll(Rad(yAngle), Rad(xAngle), Rad(zAngle));

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var giro = Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.n), Rad(angle));
			position = point + Vector3.De(Num.Vector3.Transform((position - point).n, giro));
			rotation.q = giro * rotation.q;
		}

		// +z hacia el objetivo, +y hacia arriba
		public void LookAt(Transform target)
		{
			var z = Num.Vector3.Normalize((target.position - position).n);
			var x = Num.Vector3.Normalize(Num.Vector3.Cross(Num.Vector3.UnitY, z));
			var y = Num.Vector3.Cross(z, x);
			rotation.q = Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1));
		}

		static float Rad(float grados) => grados * MathF.PI / 180;
	}
}
