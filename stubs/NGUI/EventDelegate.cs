// Stand-in for NGUI's EventDelegate: a code callback, or a method named on a target component (as the scenes wire buttons).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [Serializable]
    public class Parameter
    {
        public UnityEngine.Object obj;   // engine objects are kept here so that Instantiate remaps them
        public string value;             // any other value, written invariantly

        public object Get(Type type)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(type) || value == null) return obj;
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters = new Parameter[0];
    public bool oneShot;
    [NonSerialized] Callback mCallback;

    public EventDelegate(Callback call) { mCallback = call; }

    public EventDelegate(MonoBehaviour target, string methodName, params object[] args)
    {
        this.target = target;
        this.methodName = methodName;
        parameters = Array.ConvertAll(args, a => a == null || a is UnityEngine.Object
            ? new Parameter { obj = (UnityEngine.Object)a } : new Parameter { value = Convert.ToString(a, CultureInfo.InvariantCulture) });
    }

    // Runs the callback, or calls the named method (public or not, in the class or a base class)
    // with the stored arguments. A destroyed target is skipped. Returns whether something ran.
    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        MethodInfo m = Engine.FindMethod(target.GetType(), methodName, parameters.Length);
        if (m == null)
        {
            Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            return false;
        }
        ParameterInfo[] ps = m.GetParameters();
        object[] args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++) args[i] = parameters[i].Get(ps[i].ParameterType);
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        EventDelegate d = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(d);
        return d;
    }

    // Runs the delegates in the list as it is now; one-shot ones are taken out before they run.
    // A delegate that an earlier one removed from the list does not run; ones added meanwhile wait.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
        {
            if (!list.Contains(d)) continue;
            if (d.oneShot) list.Remove(d);
            d.Execute();
        }
    }
}
