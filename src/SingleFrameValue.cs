using UnityEngine;

/// <summary>
/// A request lives through one Update and is cleared on the next. Call Update once per frame, and
/// it must be on the stored field, since this is a struct and copies don't share state.
/// </summary>
public struct SingleFrameValue<T>
{
    public T value;
    private bool requested;
    
    public bool hasValue;

    public void Update()
    {
        // The first Update after a request only clears the request flag, so the value stays
        // readable for that frame.
        if (requested)
        {
            requested = false;
            return;
        }
        
        if (hasValue)
        {
            hasValue = false;
            value = default(T);
        }
    }

    public void request(T newValue)
    {
        value = newValue;
        requested = true;
        //this looks redundant but its not
        /*
        If you added hasValue = false to the end of Update()… it could be confused when there’s a:

        request(value);
        Update();
        value = value;
        Update()...

        Because the preceding block never actually gets to it’s first few-lines
        */
        
        hasValue = true;
        
    }
}
