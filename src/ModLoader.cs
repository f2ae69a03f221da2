/*
 * Loads mods at startup. Every .dll directly inside the Mods folder is loaded, the first exported
 * type carrying the Mod attribute is found, and one instance is built with its parameterless
 * constructor, which is the only mod code run here. A failure in one file is logged, and the loop
 * goes on to the next file. A reflection-only resolve handler is also provided; it looks
 * dependencies up by name, then in the Untitled_Data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using static UntitledGooseAPI;

public static class ModLoader
{
    /// <summary>
    /// Set once when the class initializes, from the process working directory at that moment,
    /// which may differ from the executable's folder.
    /// </summary>
    static String modsDirectory = Path.Combine(Environment.CurrentDirectory, "Mods");

    public static void Start()
    {
        
        // Only top-level files match. If the Mods folder is missing, GetFiles throws here, outside
        // the try, so the exception leaves Start.
        var dllPaths = Directory.GetFiles(modsDirectory, "*.dll");
        foreach (var item in dllPaths)
        {
            try
            {
                Log(item);
                var modAssembly = Assembly.LoadFile(item);
                Log("the Editor i'm using sucks");
                var type = GetModTypeFromAssembly(modAssembly);
                Log("Keep on going");
                // Needs a public parameterless constructor, otherwise CreateInstance throws and
                // the catch logs it. The created instance is not stored.
                Activator.CreateInstance(type);
            }
            catch (Exception e)
            {
                Log(e.ToString());
            }
        }
    }

    /// <summary>
    /// Returns every type in the assembly. When some types fail to load, it returns the partial
    /// array from the exception, where the failed entries are null.
    /// </summary>
    private static IEnumerable<Type> GetTypesFromAssembly(this Assembly a)
    {
        if (a == null)
        {
            throw new System.ArgumentNullException("a");
        }

        try
        {
            return a.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            return ex.Types;            
        }
    }

    /// <summary>
    /// Matches the ResolveEventHandler signature, and returning null reports the assembly as not
    /// found. Every exception is swallowed.
    /// </summary>
    public static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
    {
        try
        {
            return Assembly.ReflectionOnlyLoad(args.Name);
        }
        catch (FileNotFoundException)
        {
            try
            {
                var basePath = Path.GetDirectoryName(args.RequestingAssembly.Location);
                Log(Path.Combine(Path.Combine(Environment.CurrentDirectory, "Untitled_Data"), new AssemblyName(args.Name).Name + ".dll"));
                // The file name is the simple name taken from the requested full name, plus .dll,
                // looked up under Untitled_Data in the working directory.
                return Assembly.ReflectionOnlyLoadFrom(Path.Combine(Path.Combine(Environment.CurrentDirectory, "Untitled_Data"), new AssemblyName(args.Name).Name + ".dll"));
            } catch(Exception)
            {

            }
        }
        catch (Exception)
        {

        }
        return null;
    }
    /// <summary>
    /// Looks only at public types, in the order GetExportedTypes yields them, and returns the first
    /// one with a Mod attribute; the attribute's name and version are not read. If no type has the
    /// attribute, it throws, and Start logs the exception.
    /// </summary>
    private static Type GetModTypeFromAssembly(Assembly assembly)
    {
        foreach (var type in assembly.GetExportedTypes())
        {
            foreach (var attribute in type.GetCustomAttributes())
            {
                if (attribute is UntitledGooseAPI.Mod)
                {
                    return type;
                }
            }
        }
        throw new ModTypeNotFoundException($"Mod {assembly.ToString()} has no class with an UntitledGooseAPI.Mod attribute! Mod will not load.");
    }

    /// <summary>
    /// Builds an instance the same way Start does, through the parameterless constructor.
    /// </summary>
    public static object GetInstance(Type t)
    {
        return Activator.CreateInstance(t);
    }
}
