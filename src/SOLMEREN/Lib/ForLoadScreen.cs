using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>Empty host that survives the scene change so SceneManager.LoadScene can keep its polling coroutine running.</summary>
    public class ForLoadScreen : MonoBehaviour
    {
    }
}
