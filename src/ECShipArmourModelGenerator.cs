/*
 * Keeps a sorted list of armour-level thresholds for a group of child meshes and passes editor
 * actions on to each child's ECShipArmourModel. ArmAdd keeps mArmLevels ascending with no
 * duplicates by inserting at the point found by the binary search in ArmFind. Most public methods
 * walk every direct child, skip any without an ECShipArmourModel, and forward the call, so level,
 * selection, visibility and UV-scale changes reach all children together. InitData is the step
 * that gives every child meshMaterial and attaches a model component where one is missing.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ECPhysics/ArmourModelGenerator")]
public class ECShipArmourModelGenerator : MonoBehaviour
{
    public Material meshMaterial;
    /// <summary>
    /// Written by SetUvScale, which then asks every child model to refresh; SetArmMax stores 1/v
    /// here.
    /// </summary>
    public float uvScale = 0.001f;

    // armour levels, with this list, I can known the range of every armour
    // eg, 10, 20, 30, 40, 50, 60 ,70 ,75, 80, 90, 100
    // (0~10),   (10~20),  (20~30), (30-40), (40-50), (50-60), (60-70), (70-75), (75~80), (80~90), (90~100)
    [HideInInspector]
    public List<int> mArmLevels = new List<int>();

	void Awake ()
    {
	}	

    /// <summary>
    /// Runs each child model's editor-side setup, then binds it to this generator, then shows every
    /// child and passes null to SelectModel so every model ends up marked selected.
    /// </summary>
    public void InitByEditor()
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.InitByEditor();
                am.Init(this);
            }
        }

        ShowAll();

        SelectModel(null);
    }


    public void InitData()
    {
        // The level list starts empty here, and this method adds no levels itself.
        mArmLevels.Clear();

        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            MeshRenderer mr = modelt.GetComponent<MeshRenderer>();
            // Every child is expected to carry a MeshRenderer; a child without one makes this line
            // throw.
            mr.material = meshMaterial;

            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.Init(this);
            }
            else
            {
                // A child lacking a model component gets one, so after the loop every child is
                // bound to this generator.
                am = modelt.gameObject.AddComponent<ECShipArmourModel>();
                am.Init(this);
            }
        }
    }

    public void UnSelectArmours()
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.UnSelectArmours();
            }
        }
    }

    public void RemoveUndefined()
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.RemoveUndefined();
            }
        }
    }

    public void Export()
    {
    }

    public void SetArmMax(int v)
    {
        // Maps the top armour value to a UV scale of 1/v; for example 100 gives 0.01, and v = 0
        // gives float infinity rather than an exception.
        SetUvScale(1.0f / v);
    }

    public void ArmAdd(int v)
    {
        // With levels [10, 20, 30]: v = 25 gives find = 2 and is inserted before 30; v = 20 gives
        // find = 1, where the value already equals v, so nothing changes; v = 40 gives find = 3 =
        // Count, and Insert appends it.
        int find = ArmFind(v);

        // An empty list makes ArmFind return -1, so the first level is simply appended.
        if (find < 0)
        {
            mArmLevels.Add(v);
        }
        else if (find >= mArmLevels.Count || mArmLevels[find] != v)
        {
            mArmLevels.Insert(find, v);
        }
    }

    public void ArmRemoveAll()
    {
        // Resets the list to the single level 100 rather than leaving it empty, then clears the
        // levels held by each child model.
        mArmLevels.Clear();
        mArmLevels.Add(100);

        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);
            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.ArmRemoveAll();
            }
        }
    }


    public void ArmRemoveIndex(int index)
    {
        float chgTo = 0.0f;

        // With one level or none there is no neighbour to fall back to, so nothing is removed.
        if (mArmLevels.Count <= 1)
        {
            return;
        }

        // End levels have a single neighbour: the first falls back to the next level up, the last
        // to the next level down.
        if (index == 0)
        {
            chgTo = (float)mArmLevels[1];
        }
        else if (index == mArmLevels.Count - 1)
        {
            chgTo = (float)mArmLevels[mArmLevels.Count - 2];
        }
        else
        {
            // Interior levels move to the nearer neighbour, and ties go to the lower one; for [10,
            // 20, 25], removing 20 gives gaps of 5 above and 10 below, so its armour becomes 25,
            // while for [10, 20, 30] the gaps are equal and it becomes 10.
            if ((mArmLevels[index + 1] - mArmLevels[index]) < (mArmLevels[index] - mArmLevels[index - 1]))
            {
                // small
                chgTo = (float)mArmLevels[index + 1];
            }
            else
            {
                chgTo = (float)mArmLevels[index - 1];
            }
        }

        // change value in all armours
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                // Children are told about the removal before RemoveAt runs, because
                // mArmLevels[index] must still hold the level being removed.
                am.ArmRemove(mArmLevels[index]);
                am.ChangeArm(mArmLevels[index], chgTo);
            }
        }

        // remove geneator list
        mArmLevels.RemoveAt(index);
    }

    public void SelectArmour(int v)
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);
            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.SelectArmour(v);
            }
        }
    }

    /// <summary>
    /// Deactivates every child except the one whose model component is am; passing null leaves
    /// active only the children that have no model component.
    /// </summary>
    public void ShowOnly(ECShipArmourModel am)
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);

            ECShipArmourModel lam = modelt.GetComponent<ECShipArmourModel>();
            modelt.gameObject.SetActive(lam == am);
        }
    }

    public void ShowAll()
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);
            modelt.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// When a model is given, only that child is marked selected and the others unselected; when
    /// null is given, every model is marked selected.
    /// </summary>
    public void SelectModel(ECShipArmourModel am)
    {
        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);
            ECShipArmourModel lam = modelt.GetComponent<ECShipArmourModel>();
            if (lam == null)
            {
                continue;
            }

            if (am)
            {
                lam.SelectModel(lam == am);
            }
            else
            {
                lam.SelectModel(true);
            }
        }
    }

    public void SetUvScale(float s)
    {
        uvScale = s;

        for (int i=0; i< transform.childCount; ++i)
        {
            Transform modelt = transform.GetChild(i);
            ECShipArmourModel am = modelt.GetComponent<ECShipArmourModel>();
            if (am)
            {
                am.UpdateDisplay();
            }
        }
    }

    // return insert point index
    // find the index which its value is just bigger than v
    // return mArmLevels.Count if v is bigger than all, -1 if the list is empty
    private int ArmFind(int v)
    {
        if (mArmLevels.Count <= 0)
        {
            return -1;
        }

        int begin = 0;
        int end = mArmLevels.Count - 1;

        // Binary search on the ascending list; when v is absent, the loop ends with begin at the
        // first index whose value exceeds v.
        while (begin <= end)
        {
            int mid = (begin + end) / 2;

            if (mArmLevels[mid] == v)
            {
                return mid;
            }
            else if (mArmLevels[mid] < v)
            {
                begin = mid + 1;
            }
            else
            {
                end = mid -1;
            }
        }

        return begin;
    }

    // remove a certain arm
    private void ArmRemove(int v)
    {
        int find = ArmFind(v);

        if (find < 0)
        {
            return;
        }
        else
        {
            // Only an exact match counts; an insert point past the end or at a different value
            // means v is not a level.
            if (find >= mArmLevels.Count || mArmLevels[find] != v)
            {
                // not found
                return;
            }

            // Goes through ArmRemoveIndex, so children's armour at v is also moved to a
            // neighbouring level.
            ArmRemoveIndex(find);
        }
    }
}
