using UnityEngine;

/// <summary>
/// Keeps facing the "heli"-tagged object and looks it up again whenever the reference becomes null.
/// </summary>
public class lookscript : MonoBehaviour {
	private Transform target;
	// Use this for initialization
	void Start () {
		if (target == null)
       {
			target = GameObject.FindGameObjectWithTag("heli")?.transform;
       }
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (target == null)
       {
           target = GameObject.FindGameObjectWithTag("heli")?.transform;
       }

       if (target != null) transform.LookAt(target);
	}
}
