using UnityEngine;

namespace Demo.Common
{
}
