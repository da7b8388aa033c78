/*
 * Walks this object's whole hierarchy depth-first once at Start. For every UILabel that has no
 * UILocalize on the same object, it writes the full scene path to info.txt under
 * EntryPoint.Instance.AssetsPath. The writer is opened before the walk and closed after it.
 */
using UnityEngine;

[AddComponentMenu("Game/FindLoseLocalize")]
public class findlabelwithoutlocalize : MonoBehaviour
{
    public string file;

    private System.IO.StreamWriter sw;

    void Start()
    {
        sw = System.IO.File.CreateText(EntryPoint.Instance.AssetsPath + "/info.txt");
        
        testObject(transform);
        
        sw.Close();
    }

    void testObject(Transform t)
    {
        if (t == null || t.gameObject == null)
        {
            return;
        }

        UILabel ulabel = t.gameObject.GetComponent<UILabel>();
        
        // if I find a label without a UILocalize component, I write its full path to the file.
        if (ulabel)
        {
            UILocalize ul = t.gameObject.GetComponent<UILocalize>();
            if (ul == null)
            {
                string objectPath = t.name;
                
                // Prepends each ancestor's name, so a label named Title under Panel under Root is
                // written as Root/Panel/Title.
                for (Transform parent = t.parent; parent; parent = parent.parent)
                {
                    objectPath = parent.name + "/" + objectPath;
                }

                sw.WriteLine(objectPath);
            }
        }

        for (int i = 0; i < t.childCount; ++i)
        {         
            Transform child = t.GetChild(i);

            testObject(child);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
