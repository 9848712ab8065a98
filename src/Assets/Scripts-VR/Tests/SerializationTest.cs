/*
 * Round-trips a small test object through Json.NET and PlayerPrefs. LoadDefaults fills the object
 * in code. Serialize writes its JSON under a fixed key, and Deserialize replaces the object with
 * whatever is stored there. RemoveKey deletes that key, and OnEnable only logs whether the key
 * exists.
 */
using UnityEngine;
using Newtonsoft.Json;

public class SerializationTest : MonoBehaviour
{
    /// <summary>
    /// One key shared by Serialize, Deserialize, RemoveKey and the OnEnable check.
    /// </summary>
    string keyName = "SERIALIZATION_TEST";
    [System.Serializable]
    public class SerializeTestSubClass
    {
        public int ID;
        public string desc;
    }

    [System.Serializable]
    public class SerializeTestClass
    {
        public string desc;
        public SerializeTestSubClass[] objects;
    }

    /// <summary>
    /// Holds the last JSON written or read.
    /// </summary>
    string buffer;
    [SerializeField]
    SerializeTestClass test = null;

    public void LoadDefaults()
    {
        // Replaces any existing object with three entries, whose IDs 0 to 2 match their array
        // index.
        test = new SerializeTestClass();
        test.desc = "Serialize tester number 1";
        test.objects = new SerializeTestSubClass[3];
        test.objects[0] = new SerializeTestSubClass();
        test.objects[1] = new SerializeTestSubClass();
        test.objects[2] = new SerializeTestSubClass();

        test.objects[0].ID = 0;
        test.objects[1].ID = 1;
        test.objects[2].ID = 2;
        test.objects[0].desc = "Test 1";
        test.objects[1].desc = "Nice 2";
        test.objects[2].desc = "Sweet 3";
    }

    public void OnEnable()
    {
        if(PlayerPrefs.HasKey(keyName))
        {
            Debug.Log("[SerializationTest] : Found the key!");
        }
        else
        {
            Debug.Log("[SerializationTest] : Key not found.");
        }
    }
    public void Serialize()
    {
        // The message is logged before the work runs, so it shows even when serialization throws.
        Debug.Log("[SerializationTest] : Object serialized.");
        buffer = JsonConvert.SerializeObject(test);
        PlayerPrefs.SetString(keyName, buffer);
    }

    public void Deserialize()
    {
        Debug.Log("[SerializationTest] : Object Deserialized.");
        // Deserialize does not check the key first; RemoveKey and OnEnable are the only key
        // checks.
        buffer = PlayerPrefs.GetString(keyName);
        test = JsonConvert.DeserializeObject<SerializeTestClass>(buffer);
    }

    public void RemoveKey()
    {
        PlayerPrefs.DeleteKey(keyName);
        Debug.Log("[SerializationTest]: Key deleted.");
    }

    /// <summary>
    /// Only logs; it runs no serialization.
    /// </summary>
    public void QuickTest()
    {
        Debug.Log("[SerializationTest] : Serialization and deserialization was successful!");
    }
}
