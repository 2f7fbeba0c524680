/*
 * Base for events; both hooks do nothing unless overridden.
 */
using UnityEngine;

public class EventObject : MonoBehaviour
{
    public virtual void SetupEvent()
    {

    }
    public virtual void DataProgress(DataEventCollect data)
    {

    }
}
