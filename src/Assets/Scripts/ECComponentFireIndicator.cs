/*
 * Shows a fire-lead marker ahead of the camera's target, at the point the target reaches in the
 * time a shell needs to cover the current distance. The marker is instantiated hidden in Awake,
 * moved each frame and destroyed along with this component.
 */
using UnityEngine;

public class ECComponentFireIndicator : MonoBehaviour
{
    private string resname = "Arts/Res/Models/FireIndicator.prefab.u3dext";
    private Object prefabIndicator;
    private GameObject goIndicator;
    public float hostShellSpeed;

    // Use this for initialization
    void Awake()
    {
        prefabIndicator = AssetUtility.ResourceManager.LoadResource(resname);
        goIndicator = (GameObject)Instantiate(prefabIndicator);
        goIndicator.SetActive(false);
        goIndicator.name = "FireIndicator";
        goIndicator.transform.localScale = Vector3.one;
        goIndicator.transform.position = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        // A zero shell speed skips the frame, which also avoids dividing by it, and the marker
        // keeps its last state.
        if (hostShellSpeed == 0)
            return;
        ECComponentHostPlayer host = transform.GetComponent<ECComponentHostPlayer>();
        if(host.guns.Count == 0)
        {
            goIndicator.SetActive(false);
            return;
        }
        GameObject Target = MainCamera.targetPlayer;
        if (!Target)
        {
            goIndicator.SetActive(false);
            return;
        }
        ECComponentPlayer targetCc = Target.GetComponent<ECComponentPlayer>();
        if (targetCc == null)
        {
            goIndicator.SetActive(false);
            return;
        }
        float distance = Vector3.Magnitude(transform.position - targetCc.transform.position);
        // Example: at distance 100 and shell speed 50 the time is 2 s, so a target speed of 5 puts
        // the marker 10 units along the target's local X.
        float time = distance / hostShellSpeed;
        Vector3 indicatorVec = new Vector3(time * targetCc.speed,0,0);
        if(goIndicator)
        {
            goIndicator.SetActive(true);
            goIndicator.transform.position = targetCc.transform.TransformPoint(indicatorVec);
        }
    }

    void OnDestroy()
    {
        // The marker is instantiated with no parent, so it has to be destroyed here.
        if (goIndicator)
        {
            Destroy(goIndicator);
            goIndicator = null;
        }
    }
}
