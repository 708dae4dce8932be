using UnityEngine;

[System.Serializable]
public class MirarFijo : MonoBehaviour 
{
	public Transform target;
	public MirarFijo () 
	{
	}

	
	// Update is called once per frame
	public virtual void Update () 
	{
		transform.LookAt(target);
		
	}

}
