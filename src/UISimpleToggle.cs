using UnityEngine;
using System.Collections.Generic;

public class UISimpleToggle : MonoBehaviour {
	public int mainIndex;
	public List<GameObject> gobj=new List<GameObject>();

	public void activeMain() {
		// mainIndex must be a valid index into gobj. The main object is switched on first, then
		// all others off.
		gobj[mainIndex].SetActive(true);
		for(int i=0;i<gobj.Count;i++) {
			if(i!=mainIndex) {
				gobj[i].SetActive(false);
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
