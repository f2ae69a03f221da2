using UnityEngine;

/// <summary>
/// A person's mind: what they imagine, know and decide, and their body. Brains stay registered in
/// GameCollections.Instance.allBrains from Awake until destroyed, also while switched off (the
/// rapture cheat switches them back on through that list).
/// </summary>
public class Brain : MonoBehaviour
{
    public Transform head;
    public GameObject lookTarget;
    public bool ignoreAsCameraTarget;
    [HideInInspector]
    public Holder holder;

    public Imagines imagines = new Imagines();
    public Knows knows = new Knows();
    public Decides decides = new Decides();
    public BrainBody body = new BrainBody();

    private SpecificPerson _specificPerson;

    /// <summary>
    /// The SpecificPerson on this object, looked up on first use so that it works before Start.
    /// </summary>
    public SpecificPerson specificPerson
    {
        get
        {
            if (_specificPerson == null)
            {
                _specificPerson = GetComponent<SpecificPerson>();
            }
            return _specificPerson;
        }
    }

    void Awake()
    {
        GameCollections.Instance.allBrains.Add(this);
        knows.Initialize(this);
        decides.Initialize(this);
    }

    void Start()
    {
        if (holder == null)
        {
            holder = GetComponent<Holder>();
        }
        if (head == null)
        {
            head = transform;
        }
        if (lookTarget == null)
        {
            lookTarget = head.gameObject;
        }
        if (UntitledGooseAPI.OnPersonStartEvent != null)
        {
            UntitledGooseAPI.OnPersonStartEvent(this, new PersonStartEventArgs(specificPerson));
        }
    }

    void Update()
    {
        // Nothing leads people elsewhere, so where they would ideally be is where they stand.
        imagines.idealPosition = transform.position;
    }

    void OnDestroy()
    {
        GameCollections.Instance.allBrains.Remove(this);
    }
}
