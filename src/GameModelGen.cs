/*
 * Builds armour meshes from JSON model files. Init scans the directory in path, and for each .json
 * entry AddModel creates one child GameObject per armour group. All groups of a file share the
 * file's full vertex array and take their triangle indices from the group. Each group gets an
 * ECShipArmourModelNew whose armor comes from the referenced material's type, and that component
 * then writes the UVs. Start only reads and logs one fixed file from path.
 */
using UnityEngine;
using System.IO;
using LitJson;


public class GameModelGen : MonoBehaviour
{
    public string path;

    public Material armMaterial;


    // Use this for initialization
    void Start ()
    {
        FileStream stream1 = File.OpenRead(Path.Combine(path, "AGM067_6in50_Mk5.json"));
        TextReader reader1 = new StreamReader(stream1, System.Text.Encoding.Default);
        string text = reader1.ReadToEnd();
        Debug.Log(text);

        JsonData jd = JsonMapper.ToObject(text);

        Debug.Log(jd.ToString());
    }

    private void AddModel(string f)
    {
        FileStream stream1 = File.OpenRead(f);
        TextReader reader1 = new StreamReader(stream1, System.Text.Encoding.Default);
        string text = reader1.ReadToEnd();

        JsonData jd = JsonMapper.ToObject(text);

        // read materials
        JsonData materials = jd["materials"];

        // split midel name
        int t = f.LastIndexOfAny(new char[] { '\\', '/' });
        // Strips the directory and extension for child names; for example
        // "models/AGM067_6in50_Mk5.json" gives "AGM067_6in50_Mk5", and the children are named
        // "AGM067_6in50_Mk5_0", "AGM067_6in50_Mk5_1" and so on.
        string tn = f.Substring(t + 1);
        t = tn.IndexOf(".json");
        tn = tn.Remove(t);

        // read armour
        JsonData objects = jd["objects"];
        JsonData armor = objects["armor"];


        JsonData vertices = armor["vertices"];

        // get all vertice
        Vector3[] va = new Vector3[vertices.Count / 3];
        int j = 0;
        // The flat list holds x, y, z triples, so each pass consumes three numbers and fills one
        // vertex; for example six numbers give two vertices.
        for (int i = 0; i < vertices.Count; j++)
        {
            va[j].x = float.Parse(vertices[i++].ToString());
            va[j].y = float.Parse(vertices[i++].ToString());
            va[j].z = float.Parse(vertices[i++].ToString());
        }


        JsonData groups = armor["groups"];
        for (int i = 0; i < groups.Count; i++)
        {
            JsonData group = groups[i];

            JsonData material = group["material"];
            
            JsonData indices = group["indices"];

            GameObject root = new GameObject(tn + "_" + i);
            root.transform.parent = transform;
            root.transform.localPosition = new Vector3(0, 0, 0);

            MeshFilter me = root.AddComponent<MeshFilter>();
            me.mesh = new Mesh();

            MeshRenderer mr = root.AddComponent<MeshRenderer>();
            mr.material = armMaterial;

            // Every group's mesh receives all of the file's vertices; only the indices differ
            // between groups.
            me.sharedMesh.vertices = va;

            int[] ind = new int[indices.Count];
            for (j = 0; j < indices.Count; j++)
            {
                ind[j] = int.Parse(indices[j].ToString());
            }

            me.sharedMesh.triangles = ind;

            Vector2[] uvs = new Vector2[va.Length];
            ECShipArmourModelNew am = root.AddComponent<ECShipArmourModelNew>();

            //Set UV
            for(var i1 =0;i1 < va.Length;i1++)
            {
                // These UVs are replaced when updateArm runs below.
                uvs[i1].x = 1;
                uvs[i1].y = 1;
            }

            me.sharedMesh.uv = uvs;

            // read burstly matrials
            JsonData materialsj = materials[material.ToString()];

            // The group's material name keys into the file's materials table, and that entry's
            // type is parsed as an integer armour value.
            int arv = int.Parse(materialsj["type"].ToString());

            am.armor = arv;
            am.updateArm();
        }
    }

    public void Init()
    {
        // The listing includes subdirectories, but only names ending in .json are loaded.
        string[] files = Directory.GetFileSystemEntries(path);

        foreach (string f in files)
        {
            // process json file
            if (f.EndsWith(".json"))
            {
                AddModel(f);
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
