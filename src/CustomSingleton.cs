/*
 * A ScriptableObject singleton base whose instance comes from CreateInstance when the type's
 * static fields are initialised.
 */
using UnityEngine;

public abstract class CustomSingleton<T> : ScriptableObject where T : ScriptableObject {
	protected CustomSingleton () {}
	protected static readonly T _instance = CreateInstance<T>();

	public static T Instance {
		get {
			return _instance;
		}
	}
}
