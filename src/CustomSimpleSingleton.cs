/*
 * A singleton base for plain classes, with one instance created by each closed type's static
 * initializer.
 */
using UnityEngine;

public abstract class CustomSimpleSingleton<T> where T : class, new() {
	protected CustomSimpleSingleton () {}
	protected static readonly T _instance = new T();
	
	public static T Instance {
		get {
			return _instance;
		}
	}
}
