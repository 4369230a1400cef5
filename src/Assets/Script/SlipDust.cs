using UnityEngine;
using System.Collections;

public class SlipDust : MonoBehaviour 
{
	
	//Rigidbody to push the dust
	public Rigidbody rb;
	void Start () 
	{
		//Obtain Rigidbody
		rb = GetComponent<Rigidbody>();
		
		//Add force so the dust is upwards and backwards
		rb.AddForce(0,17,-10);
		
		//Call coroutine to destroy the dust after some time
		StartCoroutine(DestroyDust());
	}
	
	IEnumerator DestroyDust()
	{
		//Wait for 3 seconds then destroy
		yield return new WaitForSeconds(3);
		// Destroying gameObject removes the dust with this script, three seconds after Start.
		Destroy(gameObject);
	}
}
