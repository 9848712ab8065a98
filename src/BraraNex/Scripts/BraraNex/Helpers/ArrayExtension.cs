using UnityEngine;
using VR;

/// <summary>
/// Generic Type Extensions for Array
/// </summary>
public static partial class ComponentExtensions{

	/// <summary>
	/// Pushes the slot (increase array size by 1)
	/// </summary>
	/// <returns>The slot.</returns>
	/// <param name="array">Array.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] PushSlot<T>(this T[] array)
		where T:class
	{

		// Returns a new array one slot longer, with the new last slot left null. The source array
		// is not changed. A length of 3 gives a length of 4.
		T[] tempArray = new T[array.Length+1];
		array.CopyTo(tempArray,0);

		return tempArray;
	}

	/// <summary>
	/// Pushes the slot and assigns an object in a single call to that slot
	/// </summary>
	/// <returns>The slot.</returns>
	/// <param name="array">Array.</param>
	/// <param name="newObject">New object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] PushSlot<T>(this T[] array, T newObject)
		where T:class
	{
		
		T[] tempArray = new T[array.Length+1];
		array.CopyTo(tempArray,0);
		// The new object goes at the old length, which is the last index of the grown array.
		tempArray[array.Length] = newObject;

		return tempArray;
	}
	
	/// <summary>
	/// Gets rid of null values in the array
	/// </summary>
	/// <returns>The nulls.</returns>
	/// <param name="array">Array.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] TrimNulls<T>(this T[] array)
		where T:class
	{

		// Counting first sizes the result exactly. Kept items stay in order, and a new array is
		// returned even when there are no nulls: [a, null, b] gives [a, b].
		int numOfNull=0;
		foreach(var item in array){
			if(item==null) {numOfNull++;}
		}

		T[] tempArray = new T[array.Length-numOfNull];

		int index=0;
		for(int i=0;i<array.Length;i++){
			if(array[i] != null){
				tempArray[index] = array[i];
				index++;
			}
		}

		return tempArray;
	}

	/// <summary>
	/// Removes a certain object from an array
	/// </summary>
	/// <returns>The array with the value assigned to null and trimmed with TrimNulls</returns>
	/// <param name="array">Array.</param>
	/// <param name="obj">Object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] Remove<T>(this T[] array,T obj)
		where T:class
	{

		// Only the first reference-equal match is removed. The null is written into the caller's
		// array before trimming, and any nulls already there are dropped too. With no match, the
		// same array comes back.
		for(int i=0;i<array.Length;i++){
			if(array[i]==obj){
				array[i] = null;
				array = array.TrimNulls();
				break;
			}
		}

		return array;
	}
		
	/// <summary>
	/// Pops the slots (decrease array size by 1)
	/// </summary>
	/// <returns>The slot.</returns>
	/// <param name="array">Source array (won't be modified)</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] PopSlot<T>(this T[] array)
		where T:class
	{

		// An empty array comes back as the same instance, not a copy.
		if(array.Length==0) return array;

		T[] tempArray = new T[array.Length-1];

		for(int i = 0;i<tempArray.Length;i++){
			tempArray[i] = array[i];
		}

		return tempArray;
	}

	/// <summary>
	/// Pushes the slots.
	/// </summary>
	/// <returns>The slots.</returns>
	/// <param name="array">Source Array</param>
	/// <param name="n">Number of slots to push</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] PushSlots<T>(this T[] array,int n)
		where T:class
	{

		T[] tempArray = new T[array.Length+n];
		array.CopyTo(tempArray,0);

		return tempArray;
	}

	/// <summary>
	/// Pops the slots.
	/// </summary>
	/// <returns>The slots.</returns>
	/// <param name="array">Source array.</param>
	/// <param name="n">Number of slots to pop</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T[] PopSlots<T>(this T[] array,int n)
		where T:class
	{

		if(array.Length==0) return array;
		// n is clamped to the length, so popping 5 from 3 items gives an empty array.
		if(array.Length < n) n = array.Length;

		T[] tempArray = new T[array.Length-n];

		for(int i = 0;i<tempArray.Length;i++){
			tempArray[i] = array[i];
		}

		return tempArray;
	}

	/// <summary>
	/// Copies a component onto another already existing component.
	/// </summary>
	/// <returns>The adjusted result of the component</returns>
	/// <param name="comp">Comp.  This component will be modified</param>
	/// <param name="other">Other.  This component will remain unmodified</param>
	/// <typeparam name="T">An attached component of any type</typeparam>
	public static T CopyComponent<T>(this Component comp, T other) 
		where T : Component
	{
		// Runtime types must match exactly. If other is a subclass of comp's type, this returns
		// null.
		System.Type type = comp.GetType ();
		if (type != other.GetType ())
			return null; 

		// DeclaredOnly skips members inherited from base classes.
		System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Public |
			System.Reflection.BindingFlags.NonPublic |
			System.Reflection.BindingFlags.Instance |
			System.Reflection.BindingFlags.DeclaredOnly; 

		System.Reflection.PropertyInfo[] pinfos = type.GetProperties (flags);
		foreach (System.Reflection.PropertyInfo pinfo in pinfos) {
			// Read-only properties are skipped. A property whose get or set throws keeps its
			// current value.
			if (pinfo.CanWrite) {
				try {
					pinfo.SetValue (comp, pinfo.GetValue (other, null), null);
				} catch {
					// In case of NotImplementedException being thrown.
				}
			}
		}

		System.Reflection.FieldInfo[] finfos = type.GetFields (flags);
		foreach (System.Reflection.FieldInfo finfo in finfos) {
			// Reference-type fields are assigned as references, so both components then share
			// those objects.
			finfo.SetValue (comp, finfo.GetValue (other));
		}

		return comp as T;
	}

	public static T AddComponent<T>(this GameObject go,T comp) where T : Component
	{

		// If comp's runtime type is not exactly T, the copy returns null, but the new component
		// stays on go.
		return go.AddComponent<T>().CopyComponent<T>(comp);
	}
}
