using UnityEngine;
using SOLMEREN.UserInfo;

namespace SOLMEREN.ShoppingMall
{
}
