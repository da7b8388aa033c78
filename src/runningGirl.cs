using UnityEngine;

public class runningGirl : MonoBehaviour {
	public UISprite mainSp;
	private int i;
	private int lastn;
	public int picNum = 8;
	public int frame = 5;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable()
	{
		i=0;	
	}
	// Update is called once per frame
	void Update () {
		i++;
		// With frame 5 and picNum 8, each sprite "01" to "08" shows for five updates, then wraps.
		var n = Mathf.RoundToInt(i/frame)%picNum + 1;
		if (n!=lastn){
			mainSp.spriteName = string.Format("0{0}", n);
			lastn = n;
		}
	}
}
