/*
 * Shows direction markers for nearby planes around the host player, using two fixed pools of
 * indicator objects: planes whose Enemy id matches the host's id go to the attacking pool, all
 * others to the unattacking pool. Planes join and leave through RegPlane and UnregPlane, which
 * need the list that Awake creates. Start fills both pools, by reusing a child found by name or by
 * cloning a template. Every frame UpdatePlanes resets both show indexes, hands the next free
 * marker to each plane within its AlarmDist, and hides the unused markers.
 */
using UnityEngine;
using System.Collections.Generic;

public class ECComponentAlarm : MonoBehaviour
{
    List<ECComponentPlane> planeList;

    /// <summary>
    /// Index of the last attacking marker shown this frame; -1 means none is shown.
    /// </summary>
    public int PlaneAttackShowingIndex = -1;

    public int PlaneUnAttackShowingIndex = -1;

    /// <summary>
    /// Size of each pool. Start reads it once, so changing it later does not resize the pools.
    /// </summary>
    public int PlaneMaxShowCount = 5;

    private Transform PlaneAttackingTmp;

    private Transform PlaneUnAttackingTmp;

    private List<GameObject> actGos;

    private List<GameObject> unactGos;

    public ECComponentPlayer cptHostPlayer;

    void Awake()
    {
        this.PlaneAttackShowingIndex = -1;
        this.PlaneUnAttackShowingIndex = -1;
        planeList = new List<ECComponentPlane>();
    }

    // Use this for initialization
    void Start()
    {
        var hostPlayer = GameObject.Find("HostPlayer");
        if (hostPlayer)
        {
            cptHostPlayer = hostPlayer.GetComponent<ECComponentHostPlayer>();
        }
        // Template for attacking markers. The unattacking template is found on the next line.
        this.PlaneAttackingTmp = base.transform.Find("Container_Awareness/center/Container_Plane02");
        this.PlaneUnAttackingTmp = base.transform.Find("Container_Awareness/center/Container_Plane01");
        this.actGos = new List<GameObject>();
        this.unactGos = new List<GameObject>();
        for (var i = 0; i < this.PlaneMaxShowCount; i++)
        {
            var prefaName = "Container_Plane02_" + i;
            var planeName = "Container_Plane01_" + i;
            Transform plane = this.transform.Find(prefaName);
            // Reuses an existing child with this name; otherwise it clones the template under the
            // template's parent, copies its local scale and leaves the clone inactive until a
            // plane needs it.
            if (plane == null)
            {
                GameObject preFabClone = ((GameObject)GameObject.Instantiate(this.PlaneAttackingTmp.gameObject,
                                                                  Vector3.zero,
                                                                  Quaternion.identity));
                preFabClone.name = prefaName;
                preFabClone.transform.parent = this.PlaneAttackingTmp.transform.parent;
                preFabClone.transform.FindChild("PlaneWarning").gameObject.SetActive(true);
                preFabClone.transform.localScale = new Vector3(this.PlaneAttackingTmp.localScale.x, this.PlaneAttackingTmp.localScale.y, this.PlaneAttackingTmp.localScale.z);
                preFabClone.SetActive(false);
                plane = preFabClone.transform;
            }
            actGos.Add(plane.gameObject);

            Transform unPlane = this.transform.Find(planeName);
            if (unPlane == null)
            {
                GameObject preFabClone = ((GameObject)GameObject.Instantiate(this.PlaneUnAttackingTmp.gameObject,
                                                                  Vector3.zero,
                                                                  Quaternion.identity));
                preFabClone.name = planeName;

                preFabClone.transform.parent = this.PlaneUnAttackingTmp.transform.parent;
                preFabClone.transform.localScale = new Vector3(this.PlaneUnAttackingTmp.localScale.x, this.PlaneUnAttackingTmp.localScale.y, this.PlaneUnAttackingTmp.localScale.z);
                preFabClone.transform.FindChild("PlaneWarning").gameObject.SetActive(true);
				
				
                preFabClone.SetActive(false);
                unPlane = preFabClone.transform;

            }
            unactGos.Add(unPlane.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdatePlanes();
    }


    private void HidePlaneAfterIndex()
    {
        // Deactivates every slot after the last one used. With an index of -1 this hides the whole
        // pool.
        for (var i = this.PlaneAttackShowingIndex + 1; i < PlaneMaxShowCount; i++)
        {
            var go = this.actGos[i];
            go.SetActive(false);
        }
        for (var i = this.PlaneUnAttackShowingIndex + 1; i < PlaneMaxShowCount; i++)
        {
            var go = this.unactGos[i];
            go.SetActive(false);
        }
    }

    private void ShowAttackingPlane(float deg)
    {

        // Once all slots are in use, any further plane in range is dropped for this frame without
        // a marker.
        if (this.PlaneAttackShowingIndex >= PlaneMaxShowCount - 1)
        {
            return;
        }
        this.PlaneAttackShowingIndex++;
        GameObject go = this.actGos[this.PlaneAttackShowingIndex];
        go.SetActive(true);
        go.transform.FindChild("PlaneWarning").gameObject.SetActive(true);
        // Only the z angle is replaced, so the marker rotates in its own plane and keeps the
        // template's x and y tilt.
        Vector3 vector = go.transform.eulerAngles;
        vector.z = deg;
        go.transform.eulerAngles = vector;
    }

    private void ShowUnattackingPlane(float deg)
    {
        if (this.PlaneUnAttackShowingIndex >= PlaneMaxShowCount - 1)
        {
            return;
        }
        this.PlaneUnAttackShowingIndex++;
        GameObject go = this.unactGos[this.PlaneUnAttackShowingIndex];
        go.SetActive(true);
        go.transform.FindChild("PlaneWarning").gameObject.SetActive(true);
        Vector3 vector = go.transform.eulerAngles;
        vector.z = deg;
        go.transform.eulerAngles = vector;
    }



    private void FindHostPlayer()
    {
        var hostPlayer = GameObject.Find("HostPlayer");
        if (hostPlayer)
        {
            cptHostPlayer = hostPlayer.GetComponent<ECComponentHostPlayer>();
        }
    }

    private void UpdatePlanes()
    {
        this.PlaneAttackShowingIndex = -1;
        this.PlaneUnAttackShowingIndex = -1;
        // While no host is known, every marker is hidden and the lookup is retried on the next
        // frame.
        if (cptHostPlayer == null)
        {
            this.HidePlaneAfterIndex();
            this.FindHostPlayer();
            return;
        }
        foreach (var plane in planeList)
        {
            Vector3 planePos = plane.transform.position;
            Vector3 hostPlayerPos = cptHostPlayer.transform.position;
            

            Vector3 distVector = hostPlayerPos - planePos;
            var dist = distVector.magnitude;
            // The range test uses full 3D distance, while the marker angle below uses only x and
            // z.
            if(dist <= plane.AlarmDist){
                //算2d平面转角度值
                var rad = Mathf.Atan2(distVector.z,distVector.x) * Mathf.Rad2Deg;
                //取摄像机偏移和Player方向偏移，用来修正两个地方的偏移偏差
			
				var cameraEuUnty = MainCamera.controledCamera.transform.eulerAngles;
                var cameraYQution = cameraEuUnty.y;
                var hostPlayerYEuQution = cptHostPlayer.transform.localEulerAngles.y;
                                
                // Bearing from host to plane in degrees, plus the host's local yaw, minus 90.
                // Example: a plane straight along +x from a host with yaw 0 gives atan2(0,1)=0, so
                // deg is -90.
                var deg = Mathf.Rad2Deg * (float)System.Math.Atan2(planePos.z - hostPlayerPos.z, planePos.x - hostPlayerPos.x) + hostPlayerYEuQution -90;

                if(plane.Enemy && plane.Enemy.id == cptHostPlayer.id){
                    ShowAttackingPlane(deg);
                }else{
                    ShowUnattackingPlane(deg);
                }
            }
        }
        this.HidePlaneAfterIndex();
    }

    public void RegPlane(ECComponentPlane componentPlain)
    {
        // Duplicates are ignored, so one plane never takes two slots.
        if (planeList.Contains(componentPlain))
            return;
        planeList.Add(componentPlain);
    }

    public void UnregPlane(ECComponentPlane componentPlain)
    {
        planeList.Remove(componentPlain);
    }

    /// <summary>
    /// Destroys every pooled object, including reused children, not only the clones.
    /// </summary>
    void OnDestroy()
    {
		planeList.Clear();
		
        if (this.actGos != null)
        {
            foreach (var go in this.actGos)
            {
                Destroy(go);
            }
			this.actGos.Clear();
        }
        if (this.unactGos != null)
        {
            foreach (var go in this.unactGos)
            {
                Destroy(go);
            }
			this.unactGos.Clear();
        }
    }
}
