/*
 * Rebuilds a mesh from a binary module file: an int module count, then for each module a name, a
 * vertex count with xyz floats, and a triangle index count with indices local to that module. All
 * modules are merged into one mesh. Turret modules are rotated about per-gun origins, and matching
 * modules are copied into a second mesh on the HighlightedModular child. Module names are returned
 * in file order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ECComponentModularShow : MonoBehaviour
{
    private Mesh m;
    private Mesh highLightedMesh;

    void Awake()
    {
        // Starts as an empty four-vertex quad so the MeshFilter has a mesh before ShowModules
        // fills it.
        m = new Mesh();
        m.vertices = new Vector3[4];
        m.uv = new Vector2[4];
        int[] tri = new int[] { 0, 1, 2, 0, 2, 3 };
        m.triangles = tri;

        GetComponent<MeshFilter>().sharedMesh = m;

        highLightedMesh = new Mesh();
    }

    void Start()
    {
    }

    public List<string> CreateModular(string path, float[] gunIndexList)
    {
        return CreateModularInitSelect(path, null, false, false, gunIndexList);
    }

    public List<string> CreateModularInitSelect(string path, string highlightModName, bool fromStart, bool isPrecise, float[] gunIndexList)
    {
        List<int> gunIndexListPar = new List<int>();
        List<float> angList = new List<float>();
        List<Vector3> originList = new List<Vector3>();

        // gunIndexList is read in groups of four: gun index, angle in radians, origin x and origin
        // z. Leftover values are ignored, so a length of 9 gives 2 guns.
        for (int i = 0; i < gunIndexList.Length / 4; i++)
        {
            gunIndexListPar.Add((int)(gunIndexList[i * 4]));
            angList.Add((gunIndexList[i * 4 + 1]));
            Vector3 tempVector3 = new Vector3(gunIndexList[i * 4 + 2], 0, gunIndexList[i * 4 + 3]);
            originList.Add(tempVector3);
        }

        return this.ShowModules(path, gunIndexListPar, angList, originList, highlightModName, fromStart, isPrecise);
    }

    private List<string> ShowModules(string path, List<int> gunIndexList, List<float> angList, List<Vector3> originList,
        string highlightModName, bool fromStart, bool isPrecise)
    {
        // The rotation is applied both before and after the rebuild, so the model always ends at
        // -90 degrees yaw.
        transform.localEulerAngles = new Vector3(0, -90, 0);
        List<Vector3> verticesList = new List<Vector3>();
        List<Vector2> uvList = new List<Vector2>();
        List<int> trianglesList = new List<int>();

        List<Vector3> hVerticesList = new List<Vector3>();
        List<int> hTrianglesList = new List<int>();

        byte[] data = AFileWrapper.af_ReadFileAllBytes(path);
        BinaryReader br = new BinaryReader(new MemoryStream(data));
        string[] highmods = null;
        if (highlightModName != null)
            highmods = highlightModName.Split(',');
        List<string> mods = new List<string>();
        int count = br.ReadInt32();
        int turIndex = 1;
        int startTurIndex = -1;
        int endTurIndex = -1;
        for (int i = 0; i < count; i++)
        {

            // The number of vertices before this module, used as the base offset for its local
            // triangle indices.
            int lastTrianglesListCount = verticesList.Count;
            string name = br.ReadString();
            string turretStr = "Turrents";
            //add all mods
            mods.Add(name);
            int vCount = br.ReadInt32();
            // Inclusive vertex range of this module in verticesList. Example: a first module with
            // 4 vertices gives 0 to 3, and a next one with 6 gives 4 to 9.
            startTurIndex = endTurIndex + 1;

            endTurIndex = endTurIndex + vCount;

            Vector2[] uvs = new Vector2[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(0, 1), new Vector2(1, 0) };
            for (int j = 0; j < vCount; j++)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();

                Vector3 v = new Vector3(x, y, z);
                verticesList.Add(v);

                // UVs cycle through a fixed four-entry pattern by vertex position within the
                // module.
                uvList.Add(uvs[j % 4]);
            }
            //rotate gun gunIndexList,startTurIndex,endTurIndex,packetSetTurrentInfo method init this value
            if (name.Contains(turretStr))
            {
                RotateGun(verticesList, startTurIndex, endTurIndex, angList, originList, turIndex);
                turIndex++;
            }

            bool isHighlightedMod = false;
            if (highmods != null)
            {
                for (int x = 0; x < highmods.Length; x++)
                {
                    // An exact, case-insensitive name match always highlights. When isPrecise is
                    // false, a case-sensitive substring match also counts: as a prefix when
                    // fromStart is true, anywhere otherwise.
                    if (string.Compare(highmods[x], name, true) == 0)
                    {
                        isHighlightedMod = true;
                        break;
                    }
                    if (isPrecise) continue;
                    int pos = name.IndexOf(highmods[x]);
                    if (fromStart)
                    {
                        if (pos == 0)
                        {
                            isHighlightedMod = true;
                            break;
                        }
                    }
                    else
                    {
                        if (pos >= 0)
                        {
                            isHighlightedMod = true;
                            break;
                        }
                    }
                }
            }

            int lastHTrianglesListCount = hVerticesList.Count;
            if (isHighlightedMod)
            {
                // The highlighted mesh takes the module's vertices after any turret rotation and
                // keeps its own index base.
                hVerticesList.AddRange(verticesList.GetRange(verticesList.Count - vCount, vCount));
            }
            int triNum = br.ReadInt32();
            for (int j = 0; j < triNum; j++)
            {
                int t = br.ReadInt32();
                // Local indices are shifted into the merged mesh. Example: index 2 in a module
                // starting at vertex 8 becomes 10.
                int tt = t + lastTrianglesListCount;
                trianglesList.Add(tt);
                if (isHighlightedMod)
                {
                    int htt = t + lastHTrianglesListCount;
                    hTrianglesList.Add(htt);
                }
            }


        }

        m.Clear();
        m.vertices = verticesList.ToArray();
        m.uv = uvList.ToArray();
        m.triangles = trianglesList.ToArray();
        m.RecalculateNormals();
        m.RecalculateBounds();
        GetComponent<MeshFilter>().sharedMesh = m;

        transform.localEulerAngles = new Vector3(0, -90, 0);
        ShowHightedModular(hVerticesList, hTrianglesList);
        return mods;
    }

    /// <summary>
    /// Rotates each vertex in start..end within the x-z plane about the gun's origin by 2π minus
    /// its angle, that is, by the negative angle. Example: angle π/2 turns offset (1, 0) into (0,
    /// -1).
    /// </summary>
    private void RotateGun(List<Vector3> verticesList, int start, int end, List<float> angList, List<Vector3> originList, int gunIndex)
    {
        List<Vector3> turrentVerticesList = verticesList.GetRange(start, end - start + 1);
        if (turrentVerticesList == null)
        {
            return;
        }
        for (int i = start; i <= end; i++)
        {
            //start at 1
            if (angList != null && gunIndex <= angList.Count && angList[gunIndex - 1] != 0.0f && gunIndex <= originList.Count)
            {
                Vector3 selfOrigin = originList[gunIndex - 1];
                float selfAng = 2 * Mathf.PI - angList[gunIndex - 1];
                Vector3 vertices = verticesList[i];
                float tempX, tempY;
                tempX = vertices.x;
                tempY = vertices.z;
                float xt, yt;
                xt = tempX - selfOrigin.x;
                yt = tempY - selfOrigin.z;
                float finalX = xt * (float)System.Math.Cos(selfAng) - yt * (float)System.Math.Sin(selfAng);
                float finalY = xt * (float)System.Math.Sin(selfAng) + yt * (float)System.Math.Cos(selfAng);
                vertices.x = finalX + selfOrigin.x;
                vertices.z = finalY + selfOrigin.z;
                verticesList[i] = vertices;
            }
        }
    }

    private void ShowHightedModular(List<Vector3> verticesList, List<int> trianglesList)
    {
        // Without a HighlightedModular child nothing is shown. With empty data the child is
        // hidden.
        GameObject hGameObject = ECUnityHelper.FindChild(gameObject, "HighlightedModular");
        if (hGameObject == null)
        {
            return;
        }
        if (verticesList.Count == 0 || trianglesList.Count == 0)
        {
            hGameObject.SetActive(false);
            return;
        }
        highLightedMesh.Clear();
        highLightedMesh.vertices = verticesList.ToArray();
        highLightedMesh.triangles = trianglesList.ToArray();
        highLightedMesh.RecalculateNormals();
        highLightedMesh.RecalculateBounds();
        hGameObject.GetComponent<MeshFilter>().sharedMesh = highLightedMesh;
        hGameObject.SetActive(true);
    }

}
