/*
 * Stores data in PlayerPrefs, saving whole objects as XML text under a key and single ints,
 * floats, bools and strings through thin wrappers. Keys for per-save data are built from the type
 * name, the system's currentSlot and a caller-supplied name. This keeps the same name apart across
 * slots and types.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

namespace VR
{
	namespace Serialization
	{
		
		public class SerializationSystem
		{
			

			public SerializationSystem()
			{

			}

			private static void Encode(ref string str)
			{
				byte[] bytes = Encoding.UTF8.GetBytes (str);
				str = System.Convert.ToBase64String (bytes);
			}

			private static void Decode(ref string str)
			{
				byte[] bytes = System.Convert.FromBase64String (str);
				str = Encoding.ASCII.GetString (bytes);
			}

			public static void Serialize<T>(T obj, string name) where T : class
			{
				string xmlString;

				using( MemoryStream memoryStream = new MemoryStream())
				{
					
					// Uses the runtime type, so an object of a derived type is written with all of
					// its own fields.
					XmlSerializer formatter = new XmlSerializer(obj.GetType());

					formatter.Serialize(memoryStream, obj);
					// Rewinds the stream so the reader starts at the beginning of the written XML.
					memoryStream.Position = 0;

					StreamReader reader = new StreamReader(memoryStream);

					xmlString = reader.ReadToEnd();

				}

				// The full XML text is logged on every save.
				Debug.Log ("[SerializationSystem]: Serialized object : " + xmlString);

				PlayerPrefs.SetString (name, xmlString);
				Debug.Log ("[SerializationSystem]: Saved object.");
			} 

			public static T Deserialize<T>(string name) where T : class
			{

				if(!PlayerPrefs.HasKey(name))
				{
					Debug.LogError ("[SerializationSystem]: Tried to deserialize a non-existent entry.");
					// A missing key logs an error and returns null instead of throwing.
					return null;
				}

				T res;
				string xmlString = PlayerPrefs.GetString (name);

				XmlSerializer formatter = new XmlSerializer(typeof(T));

				XmlReaderSettings settings = new XmlReaderSettings();
				// With no resolver, external resources referenced by the stored XML are not
				// fetched.
				settings.XmlResolver = null;

				// Malformed or mismatched XML makes XmlSerializer throw, and nothing here catches
				// it.
				res = (T)formatter.Deserialize(XmlReader.Create(new StringReader(xmlString), settings));

				Debug.Log ("[SerializationSystem]: Loaded object.");
				
				return res;

			}

			public static void Remove(string name)
			{

				// Logs in both cases; a missing key is not treated as an error.
				if (PlayerPrefs.HasKey(name)) {
					PlayerPrefs.DeleteKey(name);
					Debug.Log("[SerializationSystem] : key "+name+" removed.");
				} else {
					Debug.Log("[SerializationSystem] : key "+name+" not found.");
				}
			}

			public static string GetDataName<T>(string name) where T : class 
			{
				// Joined without separators, so type Foo, slot 2 and name bar give Foo2bar.
				return typeof(T).ToString() + VR_GameSystem.Inst.currentSlot + name;
			}

			public static string GetDataPreffix<T>() where T : class {
				return typeof(T).ToString() + VR_GameSystem.Inst.currentSlot;
			}

			public static void SetInt(string name, int value)
			{
				PlayerPrefs.SetInt(name, value);
			}

			public static int GetInt(string name)
			{
				// Returns 0 when the key is missing.
				return PlayerPrefs.GetInt(name);
			}

			public static int GetInt(string name, int defaultValue)
			{
				return PlayerPrefs.GetInt(name, defaultValue);
			}

			public static void SetFloat(string name, float value)
			{
				PlayerPrefs.SetFloat(name, value);
			}
			
			public static float GetFloat(string name)
			{
				// Returns 0 when the key is missing.
				return PlayerPrefs.GetFloat(name);
			}
			
			public static float GetFloat(string name, float defaultValue)
			{
				return PlayerPrefs.GetFloat(name, defaultValue);
			}

			public static void SetBool(string name, bool value)
			{
				// Bools are stored through the PlayerPrefsX helper, not PlayerPrefs directly.
				PlayerPrefsX.SetBool(name, value);
			}
			
			public static bool GetBool(string name)
			{
				return PlayerPrefsX.GetBool(name);
			}
			
			public static bool GetBool(string name, bool defaultValue)
			{
				return PlayerPrefsX.GetBool(name, defaultValue);
			}

			public static void SetString(string name, string value)
			{
				PlayerPrefs.SetString(name, value);
			}
			
			public static string GetString(string name)
			{
				return PlayerPrefs.GetString(name);
			}
			
			public static string GetString(string name, string defaultValue)
			{
				return PlayerPrefs.GetString(name, defaultValue);
			}

		}

	}
	
}
