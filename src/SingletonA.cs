/*
 * Creates a single T lazily, the first time Instance is read. A volatile field is checked before
 * and inside a lock, so the instance is created only once.
 */
using System;
using System.Reflection;
using UnityEngine;

public class SingletonA<T> where T : class
{
    private static readonly object _lock;
    public static T Instance
    {
        get
        {
            if (_instance == null)
                CreateInstance();

            return _instance;
        }
    }

    private static void CreateInstance()
    {
        lock (_lock)
        {
            if (_instance == null)
            {
                Type type = typeof(T);
                // GetConstructors lists only public constructors, so any public one makes creation
                // throw. The non-public constructor is then called through
                // Activator.CreateInstance(type, true).
                ConstructorInfo[] ctors = type.GetConstructors();
                if (ctors.Length > 0)
                {
                    throw new InvalidOperationException(String.Format("{0} has at least one accesible ctor making it impossible to enforce singleton behaviour", type.Name));
                }

                _instance = (T)Activator.CreateInstance(type, true);
            }
        }
    }

    private static volatile T _instance;

    static SingletonA()
    {
        _lock = new object();
        _instance = null;
    }
}
