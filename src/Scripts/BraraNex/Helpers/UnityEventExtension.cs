/*
 * Adds Invoke wrappers for UnityEvents with zero to four arguments that first check for null, so
 * an event field that was never assigned is skipped instead of throwing.
 */
using UnityEngine;
using VR.Events;

public static partial class ComponentExtensions{

	public static void SafeInvoke(this UnityEngine.Events.UnityEvent ue){
		if(ue!=null) ue.Invoke();
	}

	public static void SafeInvoke<T>(this UnityEngine.Events.UnityEvent<T> ue, T arg)
		where T : class
	{
		if(ue!=null) ue.Invoke(arg);
	}

	/// <summary>
	/// The leading type arguments must also have a public parameterless constructor; only the last
	/// one may be any class.
	/// </summary>
	public static void SafeInvoke<T1,T2>(this UnityEngine.Events.UnityEvent<T1,T2> ue, T1 arg1,T2 arg2)
		where T1:class, new()
		where T2:class
	{
		if(ue!=null) ue.Invoke(arg1,arg2);
	}

	public static void SafeInvoke<T1,T2,T3>(this UnityEngine.Events.UnityEvent<T1,T2,T3> ue, T1 arg1,T2 arg2, T3 arg3)
		where T1:class, new()
		where T2:class, new()
		where T3:class
	{
		if(ue!=null) ue.Invoke(arg1,arg2,arg3);
	}

	public static void SafeInvoke<T1,T2,T3,T4>(this UnityEngine.Events.UnityEvent<T1,T2,T3,T4> ue, T1 arg1,T2 arg2, T3 arg3, T4 arg4)
		where T1:class, new()
		where T2:class, new()
		where T3:class, new()
		where T4:class
	{
		if(ue!=null) ue.Invoke(arg1,arg2,arg3,arg4);
	}




	/// <summary>
	/// The name differs because C# overloads can't differ only by constraints; this one takes
	/// value-type payloads such as int or float.
	/// </summary>
	public static void SafeInvokeS<T>(this UnityEngine.Events.UnityEvent<T> ue, T arg)
		where T : struct
	{
		if(ue!=null) ue.Invoke(arg);
	}

}
