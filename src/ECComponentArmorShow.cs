/*
 * Builds a colored triangle mesh of a model's armor from a binary file, tinting each face by its
 * hit points relative to the strongest face. CreateArmor and CreateArmorsWithRotateGun both lead
 * into CreateArmors, which reads one block per gun through loadModArmor and can rotate a gun's
 * faces about its origin. It then merges all blocks into one mesh that replaces the placeholder
 * quad made in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

[RequireComponent(typeof(MeshFilter))]
public class ECComponentArmorShow : MonoBehaviour
{
    public string dataFilePath;
    int armorsMax;
    int armorsMin;
    public Color weakArmorColor = Color.green;
    public Color midArmorColor = Color.yellow;
    public Color strongArmorColor = Color.red;
    /// <summary>
    /// Normalized HP where the color gradient switches from weak-to-mid to mid-to-strong.
    /// </summary>
    public float midPoint = 0.512f;

    float scaleFactor = 2.0f / 1000.0f;

    Mesh m;

    public int ArmorsMax
    {
        get { return armorsMax; }
    }

    public int ArmorsMin
    {
        get { return armorsMin; }
    }

    void Awake()
    {
        // Placeholder quad of four zero vertices and two triangles, so the MeshFilter has a mesh
        // before any armor is loaded.
        m = new Mesh();
        m.vertices = new Vector3[4];
        m.uv = new Vector2[4];
        int[] temp;
        temp = new int[6];
        temp[0] = 0;
        temp[1] = 1;
        temp[2] = 2;
        temp[3] = 0;
        temp[4] = 2;
        temp[5] = 3;
        m.triangles = temp;
        GetComponent<MeshFilter>().sharedMesh = m;
    }

    class ArmorInfo
    {
        public int gunIndex;
        public List<Vector3> vertices;
        public List<int> triangles; // based index for vertices
        public List<int> hps;

        public int maxHP;
        public int minHp;

        public ArmorInfo()
        {
            this.vertices = new List<Vector3>();
            this.triangles = new List<int>();
            this.hps = new List<int>();
        }
    }

    private ArmorInfo loadModArmor(BinaryReader br,
                                    List<int> gunIndexList,
                                    List<float> angList,
                                    List<Vector3> originList)
    {
        // Block layout: one character for the gun index, an int32 face count, then for each face a
        // uint16 HP followed by three corners of three floats each.
        int gunIndex = br.ReadChar();
        int numFaces = br.ReadInt32();
        ArmorInfo armor = new ArmorInfo();
        armor.gunIndex = gunIndex;

        for (int j = 0; j < numFaces; j++)
        {
            ushort nHP = br.ReadUInt16();
            armor.hps.Add(nHP);
            if (nHP > armor.maxHP)
            {
                armor.maxHP = nHP;
            }
            // 0 marks an unset minimum, so a zero-HP face does not stay the minimum once a later
            // face is read.
            if (nHP < armor.minHp || armor.minHp == 0)
            {
                armor.minHp = nHP;
            }
            for (int k = 0; k < 3; k++)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                Vector3 position = new Vector3(x, y, z);
                Vector3 pt = position;
                int ptIndex = -1;
                // Each corner is added as a new vertex, so faces share no vertices. This lets each
                // face carry its own flat color.
                if (ptIndex == -1)
                {
                    armor.vertices.Add(pt);
                    ptIndex = armor.vertices.Count - 1;
                }
                armor.triangles.Add(ptIndex);
            }
        }

        // rotation
        if (gunIndexList != null
            && angList != null
            && gunIndex > 0
            && angList[gunIndex - 1] != 0.0f
            && armor.vertices.Count > 0)
        {
            // Rotates x and z about the gun origin by 2π minus the given angle. Example: an angle
            // of π/2 gives 3π/2, which moves an offset of (1,0) from the origin to (0,-1).
            float ang = 6.2831855f - angList[gunIndex - 1];
            Vector3 o = originList[gunIndex - 1];
            for (int i = 0; i < armor.vertices.Count; i++)
            {
                Vector3 vector3 = armor.vertices[i];
                float num10 = vector3.x;
                float num11 = vector3.z;
                float num12 = num10 - o.x;
                float num13 = num11 - o.z;
                float num14 = ((num12 * ((float)System.Math.Cos((double)ang))) - (num13 * ((float)System.Math.Sin((double)ang))));
                float num15 = ((num12 * ((float)System.Math.Sin((double)ang))) + (num13 * ((float)System.Math.Cos((double)ang))));
                vector3.x = num14 + o.x;
                vector3.z = num15 + o.z;
                armor.vertices[i] = vector3;
            }
        }

        return armor;
    }

    /*
     * input full path of the file, create a mesh of the armor and set to the local mesh in thsi script instance  
     */
    public void CreateArmor(string path)
    {
        CreateArmors(path, null, null, null);
    }

    public void CreateArmorsWithRotateGun(string path, float[] gunIndexList)
    {
        List<int> gunIndexFloatList = new List<int>();
        List<float> angList = new List<float>();
        List<Vector3> originList = new List<Vector3>();
        // Reads the floats in groups of four: index, angle, origin x, origin z. Example: [2, 1.57,
        // 3, 4] gives index 2, angle 1.57 and origin (3,0,4). Trailing floats that do not make a
        // full group are ignored.
        for (int i = 0; i < gunIndexList.Length / 4; i++)
        {
            gunIndexFloatList.Add((int)gunIndexList[i * 4]);
            angList.Add(gunIndexList[i * 4 + 1]);
            Vector3 o = new Vector3(gunIndexList[i * 4 + 2], 0, gunIndexList[i * 4 + 3]);
            originList.Add(o);
        }

        CreateArmors(path, gunIndexFloatList, angList, originList);
    }

    void CreateArmors(string path,
                                 List<int> gunIndexList,
                                 List<float> angList,
                                 List<Vector3> originList)
    {
        armorsMax = 0;
        armorsMin = 0;

        // Resets the rotation before loading. It is set again at the end, so the transform ends at
        // -90 yaw even after an early return.
        transform.localEulerAngles = new Vector3(0f, -90f, 0f);

        dataFilePath = path;

        byte[] dataBytes = AFileWrapper.af_ReadFileAllBytes(dataFilePath);
        // An unreadable file leaves the previous mesh in place and sets both HP extremes to 0.
        if (dataBytes == null)
        {
            Debug.LogWarning("create armor faild for path:" + dataFilePath);
            return;
        }

        BinaryReader br = new BinaryReader(new MemoryStream(dataBytes));

        int numberofGuns = br.ReadInt32();

        List<ArmorInfo> armorInfoList = new List<ArmorInfo>();

        for (int i = 0; i < numberofGuns; i++)
        {
            ArmorInfo armor = loadModArmor(br, gunIndexList, angList, originList);
            armorInfoList.Add(armor);

            if (armor.maxHP > armorsMax
                || armorsMax == 0)
            {
                armorsMax = armor.maxHP;
            }

            if (armor.minHp < armorsMin
                || armorsMin == 0)
            {
                armorsMin = armor.minHp;
            }
        }

        // Normalizes HP so the strongest face maps to 1.0.
        scaleFactor = 1.0f / armorsMax;

        List<Vector3> vertexList = new List<Vector3>();
        List<int> triangleList = new List<int>();
        List<Color> colorsList = new List<Color>();
        for (int j = 0; j < armorInfoList.Count; j++)
        {
            // Offset added to this gun's local triangle indices so they point into the merged
            // vertex list.
            int startID = vertexList.Count;
            ArmorInfo armor = armorInfoList[j];
            vertexList.AddRange(armor.vertices);
            for (int t = 0; t < armor.vertices.Count; t++)
            {
                // Default white, overwritten below for every vertex that belongs to a face.
                Color c = new Color(1, 1, 1);
                colorsList.Add(c);
            }

            for (int i = 0; i < armor.triangles.Count / 3; i++)
            {
                triangleList.Add(startID + armor.triangles[i * 3]);
                triangleList.Add(startID + armor.triangles[i * 3 + 1]);
                triangleList.Add(startID + armor.triangles[i * 3 + 2]);

                int nHP = armor.hps[i];
                float hp = nHP * scaleFactor;

                Color color;

                // Example with midPoint 0.512 and a max of 1000: a face with 256 HP gives 0.256,
                // so factor is 0.5, halfway from weak to mid color. A face with 1000 HP gives 1.0,
                // so factor is 1, the strong color.
                if (hp < midPoint)
                {
                    Color zeroColor = weakArmorColor;
                    Color fiftyColor = midArmorColor;

                    float factor;
                    if (Mathf.Approximately(midPoint, 0.0f))
                    {
                        factor = 0.0f;
                    }
                    else
                    {
                        factor = hp / midPoint;
                    }
                    color = Color.Lerp(zeroColor, fiftyColor, factor);
                }
                else
                {
                    Color fiftyColor = midArmorColor;
                    Color hundredColor = strongArmorColor;

                    float factor;
                    if (Mathf.Approximately(midPoint, 0.0f))
                    {
                        factor = 1.0f;
                    }
                    else
                    {
                        factor = (hp - midPoint) / (1.0f - midPoint);
                    }
                    color = Color.Lerp(fiftyColor, hundredColor, factor);
                }
                colorsList[startID + armor.triangles[i * 3]] = color;
                colorsList[startID + armor.triangles[i * 3 + 1]] = color;
                colorsList[startID + armor.triangles[i * 3 + 2]] = color;
            }
        }

        m.Clear();
        m.vertices = vertexList.ToArray();
        m.triangles = triangleList.ToArray();
        m.colors = colorsList.ToArray();
        m.RecalculateNormals();
        GetComponent<MeshFilter>().sharedMesh = m;

        transform.localEulerAngles = new Vector3(0f, -90f, 0f);
    }
}
