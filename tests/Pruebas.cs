// Cada tarea del juego por el anfitrion del ejemplo: su escena, su entrada y sus cuadros
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class Pruebas
{
	static Corazon Corazon => GameObject.Find("C").GetComponent<Corazon>();
	static GameObject[] Enemigos => GameObject.FindGameObjectsWithTag("Enemigo");
	static GameObject[] Buenos => GameObject.FindGameObjectsWithTag("Bueno");
	static bool Muestra(string texto) => GUI.Dibujado.Any(d => d.Contains(texto));
	/// <summary>
	/// Fails unless the two points are at most margen apart.
	/// </summary>
	static void Cerca(Vector3 esperado, Vector3 real, float margen) => Assert.InRange(Vector3.Distance(esperado, real), 0, margen);

	/// <summary>
	/// Every line must be accepted by the host, so a misspelled command fails the test instead of
	/// being skipped.
	/// </summary>
	static void Entrada(params string[] lineas)
	{
		foreach (var linea in lineas)
			Assert.True(Anfitrion.Entrada(linea));
	}

	// Cuadros hasta que se cumpla; da los segundos que tardo
	static float Hasta(Func<bool> listo, float maximo = 100)
	{
		// Steps in 0.02 s frames and returns the time elapsed before the condition held. A check
		// meant for 1.5 s therefore uses a range that allows a frame of rounding and the float
		// error that builds up in t.
		float t = 0;
		for (; !listo(); t += 0.02f)
		{
			Assert.True(t < maximo);
			Entrada("wait 0.02");
		}
		return t;
	}

	[Fact]
	public void La_seleccion_gira_90_grados_mirando_al_centro_y_abre_el_nivel()
	{
		Anfitrion.Construir(0);
		var camara = Camera.main;
		Entrada("right", "wait 0.5");
		// Halfway through the turn, the camera is on the circle of radius 10 at height 2, 45
		// degrees from the start: 10·cos45 ≈ 7.07 and -10·sin45 ≈ -7.07.
		Cerca(new Vector3(7.07f, 2, -7.07f), camara.transform.position, 0.4f);
		Entrada("wait 0.6");
		Assert.Equal(2, camara.GetComponent<MoverSeleccion>().nivel);
		Cerca(new Vector3(10, 2, 0), camara.transform.position, 0.4f);
		var p = camara.transform.position;
		// The ray through (400, 300), followed for the camera's distance to the origin, must end
		// at the origin. This proves the camera looks at the centre.
		Cerca(Vector3.zero, p + camara.ScreenPointToRay(new Vector3(400, 300, 0)).direction * Vector3.Distance(p, Vector3.zero), 0.01f);
		// Moving left from level 2 goes back to level 1 at (0, 2, -10).
		Entrada("left", "wait 1.1");
		Assert.Equal(1, camara.GetComponent<MoverSeleccion>().nivel);
		Cerca(new Vector3(0, 2, -10), camara.transform.position, 0.01f);
		Entrada("space");
		Assert.Equal(1, Anfitrion.Escena);
	}

	[Fact]
	public void La_rueda_cambia_el_campo_de_vision_20_por_unidad()
	{
		Anfitrion.Construir(0);
		Entrada("wait 0.02", "wheel 1");
		// Each unit of wheel lowers the field of view by 20, from 52 to 32. Then -0.5 raises it by
		// 10, to 42.
		Assert.Equal(32, Camera.main.fieldOfView, 3);
		Entrada("wheel -0.5");
		Assert.Equal(42, Camera.main.fieldOfView, 3);
	}

	[Fact]
	public void La_seleccion_da_la_vuelta_limita_el_zoom_y_sale_en_el_4()
	{
		Anfitrion.Construir(0);
		// Moving left from level 1 wraps around to level 4.
		Entrada("left", "wait 1.1");
		Assert.Equal(4, Camera.main.GetComponent<MoverSeleccion>().nivel);
		Entrada("wheel 5");
		// The field of view stays between 13 and 52, however far the wheel turns.
		Assert.Equal(13, Camera.main.fieldOfView);
		Entrada("wheel -5");
		Assert.Equal(52, Camera.main.fieldOfView);
		Entrada("space");
		Assert.True(Application.Salir);
	}

	[Fact]
	public void Instrucciones_creditos_y_final_cambian_de_escena()
	{
		Anfitrion.Construir(2);
		Entrada("space");
		Assert.Equal(1, Anfitrion.Escena);
		Anfitrion.Construir(4);
		Entrada("space");
		Assert.Equal(0, Anfitrion.Escena);
		Anfitrion.Construir(3);
		Entrada("click 60 500");
		Assert.Equal(0, Anfitrion.Escena);
		// Volver sin textura: "Mal" y ningun boton
		Anfitrion.Construir(3);
		GameObject.Find("Volver").GetComponent<Volver>().btnTexture = null;
		Entrada("click 60 500");
		Assert.Contains("Error: Mal", Debug.Lineas);
		Assert.False(Muestra("Button"));
		Assert.Equal(3, Anfitrion.Escena);
	}

	[Fact]
	public void Las_holeadas_salen_cada_1_5_s_y_la_segunda_empieza_30_s_despues()
	{
		Anfitrion.Construir(1);
		// The first enemy appears after about 1.5 s, at spawner 0. The next one, at spawner 1,
		// appears about 1.5 s later.
		Assert.InRange(Hasta(() => Enemigos.Length == 1), 1.5f, 1.6f);
		Assert.Equal(GameObject.Find("Instanciador 0").transform.position, Enemigos[0].transform.position);
		Assert.InRange(Hasta(() => Enemigos.Length == 2), 1.4f, 1.6f);
		Assert.Equal(GameObject.Find("Instanciador 1").transform.position, Enemigos[1].transform.position);
		Hasta(() => Muestra("Holeada: 2"));
		Assert.Empty(Enemigos);
		int vida = Corazon.Vida;
		// The second wave starts about 30 s after the first one is cleared, and the heart gains 2
		// life when it starts.
		Assert.InRange(Hasta(() => Enemigos.Length > 0), 29, 31);
		Assert.Equal(vida + 2, Corazon.Vida);
	}

	[Fact]
	public void El_oxigeno_sube_40_cada_4_s_y_muestra_los_botones_que_alcanza()
	{
		Anfitrion.Construir(1);
		Entrada("wait 0.02");
		// Oxygen starts at 10 and rises by 40 every 4 s: 10, 50, 90. Two buttons are affordable at
		// 50 and three at 90.
		Assert.Equal(10, Corazon.Puntos);
		Assert.False(Muestra("Button"));
		Assert.InRange(Hasta(() => Corazon.Puntos == 50), 3.9f, 4.1f);
		Assert.Equal(2, GUI.Dibujado.Count(d => d.StartsWith("Button")));
		Assert.InRange(Hasta(() => Corazon.Puntos == 90), 3.9f, 4.1f);
		Assert.Equal(3, GUI.Dibujado.Count(d => d.StartsWith("Button")));
	}

	[Fact]
	public void El_boton_y_un_click_en_el_suelo_ponen_el_anticuerpo()
	{
		Anfitrion.Construir(1);
		Hasta(() => Corazon.Puntos == 50);
		// The first click picks the button and the second puts the antibody on the ground at (0,
		// 1, -5). This takes the oxygen from 50 to 25.
		Entrada("click 635 565", "click 400 170");
		Cerca(new Vector3(0, 1, -5), GameObject.Find("Buenos 1(Clone)").transform.position, 0.1f);
		Assert.Equal(25, Corazon.Puntos);
		Assert.False(Corazon.Poner);
	}

	[Fact]
	public void Un_sitio_ocupado_sin_oxigeno_o_un_click_derecho_no_ponen_nada()
	{
		Anfitrion.Construir(1);
		// With only 10 oxygen, the button click does not arm placement, so the ground click places
		// nothing.
		Entrada("click 635 565", "click 400 170");
		Assert.Empty(Buenos);
		Hasta(() => Corazon.Puntos == 50);
		Entrada("click 635 565", "click 400 300");
		Assert.True(Muestra("No puedes poner anticuerpos aqui"));
		Assert.Empty(Buenos);
		Assert.Equal(50, Corazon.Puntos);
		// The warning is gone after 2.1 s.
		Entrada("wait 2.1");
		Assert.False(Muestra("No puedes"));
		// A right click cancels placement, so the later left click places nothing.
		Entrada("rclick", "click 400 170");
		Assert.False(Corazon.Poner);
		Assert.Empty(Buenos);
	}

	[Fact]
	public void Un_click_sobre_el_anticuerpo_1_lo_gira_45_grados()
	{
		Anfitrion.Construir(1);
		Hasta(() => Muestra("Holeada: 2"));
		// The third click hits the antibody that was just placed and turns it.
		Entrada("click 635 565", "click 400 170", "click 400 170");
		var t = GameObject.Find("Buenos 1(Clone)").transform;
		var antes = t.position;
		t.Translate(0, 0, 1);	// hacia donde mira
		// After a 45 degree turn about y, one unit forward is (sin45, 0, cos45) ≈ (0.707, 0,
		// 0.707).
		Cerca(new Vector3(0.707f, 0, 0.707f), t.position - antes, 0.01f);
	}

	[Fact]
	public void El_enemigo_que_llega_al_corazon_le_quita_vida_y_al_ultimo_se_pierde()
	{
		Anfitrion.Construir(1);
		Hasta(() => Enemigos.Length == 1);
		var primero = Enemigos[0];
		var latir = GameObject.Find("C").GetComponent<Animation>()["latir"];
		// A destroyed object converts to false, so this waits until the enemy reaches the heart
		// and is removed.
		Hasta(() => !primero);
		Assert.Equal(9, Corazon.Vida);
		Assert.Equal(0.2f, latir.speed, 3);
		Hasta(() => Corazon.Vida == 1);
		float rapidez = latir.speed;
		Hasta(() => latir.speed > rapidez);
		Assert.Equal(1, Corazon.Vida);
		// The loss scene, 4, loads about 4 s after the last hit.
		Assert.InRange(Hasta(() => Anfitrion.Escena == 4), 3.9f, 4.1f);
	}

	[Fact]
	public void Al_limpiar_la_holeada_5_se_gana()
	{
		Anfitrion.Construir(1);
		Corazon.Vida = 1000;	// que el corazon aguante las cinco holeadas
		float t = 0, limpio = 0;
		Hasta(() =>
		{
			t += 0.02f;
			if (Enemigos.Length > 0)
				limpio = t;
			return Anfitrion.Escena != 1;
		}, 400);
		Assert.Equal(5, Anfitrion.Escena);
		// The win scene, 5, loads between 4 and 5.6 s after the last enemy of wave 5 disappears.
		Assert.InRange(t - limpio, 4, 5.6f);
	}

	[Fact]
	public void El_anticuerpo_marca_al_enemigo_mas_cercano_pelea_y_busca_otro()
	{
		Anfitrion.Construir(1);
		Hasta(() => Corazon.Puntos == 50);
		Entrada("click 635 565", "click 478 300", "wait 0.02");
		var bueno = GameObject.Find("Buenos 1(Clone)").GetComponent<Buenos>();
		var malo = Enemigos[0].GetComponent<Enemigo>();
		Assert.True(malo.Marcado);
		Assert.False(Enemigos[1].GetComponent<Enemigo>().Marcado);
		Vector3 antes;
		// The loop keeps the enemy's position from the frame before the fight, so the knockback
		// can be measured as +1 in x.
		do
		{
			antes = malo.transform.position;
			Entrada("wait 0.02");
		}
		while (!malo.Nemesis);
		Assert.Equal(antes.x + 1, malo.transform.position.x, 2);	// lo empuja hacia atras
		// The antibody loses one life between 0.92 and 1.12 s into the fight. The enemy dies
		// between 1.92 and 2.12 s, and then the antibody marks another enemy.
		Entrada("wait 0.9");
		Assert.Equal(3, bueno.Vida);
		Entrada("wait 0.2");
		Assert.Equal(2, bueno.Vida);
		Entrada("wait 0.8");
		Assert.True(malo);
		Entrada("wait 0.2");
		Assert.False(malo);
		Assert.Contains(Enemigos, e => e.GetComponent<Enemigo>().Marcado);
	}

	[Fact]
	public void Un_segundo_anticuerpo_marca_al_enemigo_libre_aunque_este_mas_lejos()
	{
		Anfitrion.Construir(1);
		Hasta(() => Corazon.Puntos == 50);
		// The second antibody marks the enemy that is not yet marked, even though the other enemy
		// is closer.
		Entrada("click 635 565", "click 478 300", "click 635 565", "click 478 248", "wait 0.02");
		Assert.Equal(2, Buenos.Length);
		Assert.All(Enemigos, e => Assert.True(e.GetComponent<Enemigo>().Marcado));
	}

	[Fact]
	public void El_anticuerpo_3_no_se_mueve_ni_marca()
	{
		Anfitrion.Construir(1);
		Hasta(() => Corazon.Puntos >= 60);
		Entrada("click 755 565", "click 322 300", "wait 1");
		// The third antibody stays where it was placed and marks no enemy.
		Cerca(new Vector3(-3, 1, 0), GameObject.Find("Buenos 3(Clone)").transform.position, 0.1f);
		Assert.DoesNotContain(Enemigos, e => e.GetComponent<Enemigo>().Marcado);
	}
}
