// Stands in for the AndroidAudioBypass plug-in: its manager and source components; on this desktop player no Android bypass instance exists.
using UnityEngine;

namespace AndroidAudioBypass
{
    public class BypassAudioManager : MonoBehaviour
    {
        public AndroidJavaObject audioBypassInstance;
    }

    public class BypassAudioSource : MonoBehaviour
    {
        public BypassAudioManager m_bypassAudioManager;
        public string m_audioFile;
    }
}
