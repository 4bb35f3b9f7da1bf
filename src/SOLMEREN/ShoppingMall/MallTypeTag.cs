/*
 * Holds a mall type on a panel object for other code to read.
 */
using UnityEngine;

namespace SOLMEREN.ShoppingMall
{
    public class MallTypeTag : BasePanel
    {
        public MallType mallType;
    }
}
