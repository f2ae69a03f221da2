/*
 * Every frame, shows the mesh only while the prop referenced by this object's PropHome is pinned
 * to that home. The PropHome must be on the same GameObject.
 */
using UnityEngine;

public class ShowMeshWhenInHome : MonoBehaviour
{
    public Transform mesh;
    PropHome home;

    void Awake()
    {
        home = GetComponent<PropHome>();
    }

    // Update is called once per frame
    void Update ()
    {
        Refresh();
    }

    void Refresh()
    {
        mesh.gameObject.SetActive(home.propReference.prop.isPinnedTo == home);
    }
}
