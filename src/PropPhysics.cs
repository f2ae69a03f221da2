using System;
using UnityEngine;

/// <summary>
/// Physics settings a prop switches while it is dragged: its colliders take draggingMaterial, if
/// one is set, and get their own materials back when the drag ends.
/// </summary>
[Serializable]
public class PropPhysics
{
    public PhysicMaterial draggingMaterial;

    [HideInInspector]
    public bool isDragging;

    private Prop prop;
    private Collider[] colliders;
    private PhysicMaterial[] originalMaterials;

    public void Initialize(Prop prop)
    {
        this.prop = prop;
    }

    public void SetToDragging()
    {
        isDragging = true;
        if (draggingMaterial == null)
        {
            return;
        }
        colliders = prop.GetComponentsInChildren<Collider>();
        originalMaterials = new PhysicMaterial[colliders.Length];
        for (int i = 0; i < colliders.Length; i++)
        {
            originalMaterials[i] = colliders[i].sharedMaterial;
            colliders[i].sharedMaterial = draggingMaterial;
        }
    }

    public void SetToNotDragging()
    {
        isDragging = false;
        if (colliders == null)
        {
            return;
        }
        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].sharedMaterial = originalMaterials[i];
        }
        colliders = null;
    }
}
