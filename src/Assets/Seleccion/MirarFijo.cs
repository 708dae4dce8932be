using UnityEngine;

public class MirarFijo : MonoBehaviour 
{
	public Transform target;

	
	// Update is called once per frame
	public virtual void Update () 
	{
		// Must have a target assigned. Faces it again every frame.
		transform.LookAt(target);
		
	}

}
