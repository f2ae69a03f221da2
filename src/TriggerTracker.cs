/*
 * Keeps parallel lists of trigger colliders and the component of type T each one belongs to, so a
 * component appears once per overlapping collider. onAdd fires when a component's first collider
 * enters and onRemove when its last leaves; for geese, entries are also pruned after the goose's
 * holder drops something. Example: a goose with colliders c1 and c2 entering gives [g], then [g,
 * g], with one onAdd. Exiting c1 leaves [g], and exiting c2 empties the list and fires onRemove.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerTracker<T> where T : Component
{
    public List<T> components;

    public List<Collider> colliders;

    public TriggerChange onAdd;
    public TriggerChange onRemove;

    public delegate void TriggerChange(T component);

    public TriggerTracker()
    {
        components = new List<T>();
        colliders = new List<Collider>();
    }

    public void Clean()
    {
        // Only geese are pruned; for any other type Clean does nothing.
        if (typeof(T) == typeof(Goose))
        {
            for (int i = colliders.Count - 1; i >= 0; i--)
            {
                // Unity's == treats destroyed colliders as null, and the short circuit skips the
                // transform check for them.
                if (colliders[i] == null || colliders[i].transform.IsChildOf(components[i].transform) == false)
                {
                    colliders.RemoveAt(i);
                    T comp = components[i];
                    components.RemoveAt(i);
                    if (!components.Contains(comp))
                    {
                        RemoveComponent(comp);
                    }
                }
            }
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        // Searches the collider's object and its ancestors; colliders without a T are ignored.
        T component = col.GetComponentInParent<T>();
        if (component != null)
        {
            if(!components.Contains(component))
            {
                // Added before the callback, so onAdd sees the component in the list. The collider
                // is appended afterwards, at the same index.
                components.Add(component);
                AddComponent(component);
            } else
            {
                components.Add(component);
            }
            colliders.Add(col);
        }
    }

    public void OnTriggerExit(Collider col)
    {
        if (colliders.Contains(col))
        {
            // IndexOf finds the first matching entry, and removing at the same index keeps the two
            // lists aligned.
            int i = colliders.IndexOf(col);
            colliders.RemoveAt(i);
            T component = components[i];
            components.RemoveAt(i);
            if (!components.Contains(component))
            {
                RemoveComponent(component);
            }
        }
    }

    void AddComponent(T component)
    {
        if(typeof(T) == typeof(Goose))
        {
            ((Goose)(object)component).holder.onDrop += Clean;
        }
        if (onAdd != null)
        {
            onAdd(component);
        }
    }

    void RemoveComponent(T component)
    {
        if (typeof(T) == typeof(Goose))
        {
            ((Goose)(object)component).holder.onDrop -= Clean;
        }
        if (onRemove != null)
        {
            onRemove(component);
        }
    }

    /// <summary>
    /// Empties both lists without calling onRemove and without detaching Clean from geese.
    /// </summary>
    public void Clear()
    {
        components.Clear();
        colliders.Clear();
    }
}
