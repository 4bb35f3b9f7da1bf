/*
 * Passes socket frames from the reading thread to the main thread. AddFrame queues them in a
 * static concurrent queue, and Update drains that queue each frame, calling the delegate chain
 * registered for each frame's PCK. Game logic events run synchronously in PostEvent, through
 * persistent listeners and one-shot actions. Every table combines delegates, so registering the
 * same handler twice runs it twice.
 */
global using MessageCenter = Msg.MessageCenter;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback_NetMessage_Handle(byte[] data);

public delegate void Callback_GameLogic_Handle(object data);

namespace Msg
{
    /// <summary>
    /// Hands the frames that SocketManager reads to the observers of their PCK on the main thread,
    /// and carries the game logic events.
    /// </summary>
    public partial class MessageCenter : SingletonMonoBehaviour<MessageCenter>
    {
        private static readonly ConcurrentQueue<sSocketData> frames = new ConcurrentQueue<sSocketData>();
        private readonly Dictionary<PCK, Callback_NetMessage_Handle> observers = new Dictionary<PCK, Callback_NetMessage_Handle>();
        private readonly Dictionary<eGameLogicEventType, Callback_GameLogic_Handle> listeners = new Dictionary<eGameLogicEventType, Callback_GameLogic_Handle>();
        private readonly Dictionary<int, Callback_GameLogic_Handle> actions = new Dictionary<int, Callback_GameLogic_Handle>();
        private bool canProcessNetMessage = true;

        /// <summary>
        /// Runs after each dequeued frame, even when that frame's handler threw; if no part
        /// implements it, the call is removed.
        /// </summary>
        partial void OnFrame(PCK cmd);

        /// <summary>
        /// Called from the socket's reading thread.
        /// </summary>
        public static void AddFrame(sSocketData data)
        {
            frames.Enqueue(data);
        }

        public void addObsever(PCK id, Callback_NetMessage_Handle handle)
        {
            observers.TryGetValue(id, out Callback_NetMessage_Handle old);
            // old is null for a new id, and null + handle is just handle. Observers have no
            // removal method.
            observers[id] = old + handle;
        }

        public void SetCanProcessNetMessage(bool can)
        {
            canProcessNetMessage = can;
        }

        public void AddEventListener(eGameLogicEventType type, Callback_GameLogic_Handle handle)
        {
            listeners.TryGetValue(type, out Callback_GameLogic_Handle old);
            listeners[type] = old + handle;
        }

        public void RemoveEventListener(eGameLogicEventType type, Callback_GameLogic_Handle handle)
        {
            if (listeners.TryGetValue(type, out Callback_GameLogic_Handle old))
            {
                // Removing the last handler stores null rather than deleting the key, which is why
                // PostEvent checks for null.
                listeners[type] = old - handle;
            }
        }

        /// <summary>
        /// The action runs once, at the next PostEvent of that event id.
        /// </summary>
        public void AddEventAction(int type, Callback_GameLogic_Handle action)
        {
            actions.TryGetValue(type, out Callback_GameLogic_Handle old);
            actions[type] = old + action;
        }

        public void PostEvent(eGameLogicEventType type, object data = null)
        {
            if (listeners.TryGetValue(type, out Callback_GameLogic_Handle handle) && handle != null)
            {
                handle(data);
            }
            if (actions.TryGetValue((int)type, out Callback_GameLogic_Handle action))
            {
                // The action is removed before it is invoked. An action that registers again for
                // the same id therefore waits for the next post, and an action that throws is
                // still gone.
                actions.Remove((int)type);
                action(data);
            }
        }

        void Update()
        {
            // The flag is checked again before each frame, so a handler that clears it stops the
            // drain after its own frame. Queued frames then wait until the flag is set again.
            while (canProcessNetMessage && frames.TryDequeue(out sSocketData frame))
            {
                try
                {
                    if (observers.TryGetValue(frame.cmdType, out Callback_NetMessage_Handle handle) && handle != null)
                    {
                        handle(frame._data);
                    }
                }
                catch (Exception e)
                {
                    // A failing handler is logged with its PCK and the loop continues; the later
                    // delegates in that chain do not run for this frame.
                    Debug.LogError(frame.cmdType + ": " + e);
                }
                OnFrame(frame.cmdType);
            }
        }
    }
}
