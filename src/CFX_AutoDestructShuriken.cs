/*
 * Polls a particle system until it and its children have finished, then deactivates or destroys
 * the object; a second component spins its transform each frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
	public bool OnlyDeactivate;

	void OnEnable()
	{
		StartCoroutine("CheckIfAlive");
	}
	
	IEnumerator CheckIfAlive ()
	{
        ParticleSystem ps = this.GetComponent<ParticleSystem>();
		while(ps!=null)
		{
			yield return new WaitForSeconds(0.5f);
			// IsAlive(true) counts child systems too, and the check runs every 0.5 s.
			if(!ps.IsAlive(true))
			{
				if (OnlyDeactivate)
				{
					this.gameObject.SetActive(false);
				}
				else
					GameObject.Destroy(this.gameObject);
				break;
			}
		}
	}
}

public class CFX_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	public Space space = Space.Self;
	
	void Update()
	{
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
