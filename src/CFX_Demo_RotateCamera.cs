/*
 * Demo helpers that move, rotate and stop effect objects through their transforms.
 * CFX_AutoStopLoopedEffect counts down from enable, then stops the particle system and disables
 * any CFX_Demo_Translate on the same object so it stops moving. The random-direction components
 * draw their random values once in Start and reuse them every frame.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
	public float effectDuration = 2.5f;

	float d;
	void OnEnable()
	{
		// Resetting here means each re-enable runs a full countdown again.
		d = effectDuration;
	}

	void Update ()
	{
		// Stops particles
		if( d > 0 )
		{
			d -= Time.deltaTime;
			// True only on the frame the countdown crosses zero; after that d stays at or below
			// zero, so Stop runs once.
			if (d <= 0)
			{
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translater = gameObject.GetComponent<CFX_Demo_Translate>();
				if (translater != null)
				{
					translater.enabled = false;
				}
			}
		}
	}
}

public class CFX_Demo_RandomDir : MonoBehaviour
{
	public Vector3 min = new Vector3(0, 0, 0);
	public Vector3 max = new Vector3(0, 360, 0);
	
	void Start()
	{
		transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
	}
}

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
	public float speed = 30;
	public bool gravity;
	public Vector3 baseDir = Vector3.zero;
	public Vector3 axis = Vector3.forward;
	
	private Vector3 dir;
	
	void Start()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f)).normalized;
		dir.Scale (axis);
		dir += baseDir;
	}

	void Update()
	{
		transform.Translate(dir * speed * Time.deltaTime);
		
		// Gravity is added as a fixed per-frame displacement in local space, not an accumulating
		// velocity, so the fall speed never grows.
		if (gravity) transform.Translate(Physics.gravity * Time.deltaTime);
	}
}

// This script is just to rotate effect samples and camera
public class CFX_Demo_RotateCamera : MonoBehaviour
{
	public float speed = 30;
	public Transform rotationCenter;
	public static bool rotating = true;
	
	void Update()
	{
		// Static, so one flag pauses every orbiting instance at once.
		if (rotating)
		{
			transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);
		}
	}
}

public class CFX_Demo_Translate : MonoBehaviour
{
	public float speed = 30;
	public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
	public bool gravity;
	
	Vector3 dir;
	
	void Start ()
	{
		dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
		dir.Scale (rotation);
		transform.localEulerAngles = dir;
	}
	
	void Update ()
	{
		transform.Translate(axis * speed * Time.deltaTime, Space.Self);
	}
}
