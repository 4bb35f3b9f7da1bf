/*
 * Pairs a command identifier of type PCK with its raw message bytes.
 */
using Msg;
using UnityEngine;

public struct sEvent_NetMessageData
{
    public PCK _eventType;     
    public byte[] _eventData; 
}
