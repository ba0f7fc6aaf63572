/*
 * Activates go after delay seconds via a coroutine started in Start, and offers methods to show or
 * hide it at once; each does nothing when go is null.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HKSelfActivation : MonoBehaviour
{
	public GameObject go = null;
 	public float delay = 0;
	void Start ()
	{
		if(null != go)
		  {
		   StartCoroutine(Show(delay));
		  }
	}
	
	
	
	public IEnumerator Show(float _time){
        yield return new WaitForSeconds(_time);
		go.SetActive(true);
    }
	
	public void ShowGameObject()
	{
	    if(null != go)
		  {
		   go.SetActive(true);
		  }
	}

	public void HideGameobject()
	{
	    if(null != go)
		  {
		   go.SetActive(false);
		  }
	}
	
	
	// Update is called once per frame
	void Update ()
	 {
	
	 }
}
