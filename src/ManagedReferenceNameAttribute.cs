using System;

/// <summary>
/// Marks a string field that holds the name an object is registered under in GameCollections.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ManagedReferenceNameAttribute : Attribute
{
}
