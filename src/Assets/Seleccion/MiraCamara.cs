using UnityEngine;

public class MiraCamara : MonoBehaviour 
{
	public Transform Objetivo;
	
	// Use this for initialization
	public virtual void Start () 
	{
	}
	
	/// <summary>
	/// Uses the first collider hit by the camera ray. Otherwise uses where the ray crosses y = 0.
	/// </summary>
	public  virtual Vector3 PonerPos(Vector2 screenPos) //Esta función es para cambiar de la posición o pantalla a pixeles dentro de la escena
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
	
	// Update is called once per frame
	public virtual void Update () 
	{
		// The scroll wheel zooms by 20 degrees of field of view per axis unit. From 40, a scroll
		// of 0.1 gives 38. The result is clamped to 13..52.
		Camera.mainCamera.fieldOfView = Camera.mainCamera.fieldOfView - Input.GetAxis("Mouse ScrollWheel") * 20;
		if(Camera.mainCamera.fieldOfView <= 13)
			Camera.mainCamera.fieldOfView = 13;
		if(Camera.mainCamera.fieldOfView >= 52)
			Camera.mainCamera.fieldOfView = 52;
		
	}
}
