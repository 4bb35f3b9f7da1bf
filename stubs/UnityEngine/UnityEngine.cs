// Stands in for the Unity engine (UnityEngine.dll): see README.
namespace UnityEngine { }
