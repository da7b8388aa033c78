/*
 * Moves a speed marker between two reference points and labels it with the host's current speed.
 * Start caches the marker (the parent of this label) and the span between "Speed_NFULL" and
 * "Speed_FULL" on the grandparent. Update then places the marker each frame from the host's speed.
 */
using UnityEngine;

public class ECGUIComponentShipControl : MonoBehaviour {

    private GameObject _hostPlayer = null;

    public GameObject Host
    {
        get
        {
            if (_hostPlayer == null)
            {
                _hostPlayer = GameObject.Find("HostPlayer");
            }

            return _hostPlayer;
        }
        set
        {
            _hostPlayer = value;
        }
    }	

    Transform trans;
    float lenthSum;
    float startY;

   Transform labelT;
   /// <summary>
   /// The large start value makes the first comparison differ, so the label is written at least
   /// once.
   /// </summary>
   float lastSpeed = 99999;

    private void Awake()
    {
       
    }

	// Use this for initialization
	void Start () 
    {
        labelT = transform;
        trans = labelT.parent.transform;
        Transform par = trans.parent.transform;

        // lenthSum can be negative if the FULL marker sits below NFULL, and the marker then moves
        // downward.
        lenthSum = par.FindChild("Speed_FULL").transform.localPosition.y - par.FindChild("Speed_NFULL").localPosition.y;

        startY = par.FindChild("Speed_NFULL").localPosition.y;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Host == null)
        {
            return;
        }

        // A host with no child transforms is skipped.
        if (Host.transform.childCount == 0)
        {
            return;
        }

        ECComponentPlayer p = Host.GetComponent<ECComponentPlayer>();

        if (p)
        {
            float maxSpd = p.attrSpeed;
            // A zero maximum speed is replaced by 0.8 to avoid dividing by zero.
            if (Mathf.Abs(maxSpd) < 0.0001f)
                maxSpd = 0.8f;

            // At full speed, n = (1 + 0.25) * 0.8 = 1, which reaches Speed_FULL. At rest n = 0.2.
            // Only the upper end is clamped, so negative speeds can move the marker below NFULL.
            float n = p.speed / maxSpd + 0.25f;
            n *= 0.8f;
            if ( n > 1f)
                n = 1f;

            Vector3 tmp1 = new Vector3(trans.localPosition.x, startY + n * lenthSum, 0);
            trans.localPosition = tmp1;

            UILabel l = labelT.GetComponent<UILabel>();
            if (l && lastSpeed != p.speed)
            {
                lastSpeed = p.speed;
                // Speed is converted through the game's scale factors and 3.6 / 1.852, then shown
                // to one decimal place.
                l.text = string.Format("{0:F1}", p.speed * ECGameGlobal.unityRealScale / ECGameGlobal.speedScale * 3.6 / 1.852);               
            }
        }

	}
    

    void OnDestroy()
    {

    }

}
