/*
 * Adds no members to UIEventListener, so it behaves exactly like its base type under another name.
 */
using UnityEngine;

public class EventTriggerListener : UIEventListener
{
}
