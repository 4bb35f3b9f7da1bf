/*
 * Casts each int id to Msg.PCK into a new list and passes that list to the base AddConfig
 * overload.
 */
using System.Collections.Generic;

namespace Demo.Common.Guild
{
    public class DragonBall : SOLMEREN.Lib.DragonBall
    {
        public void AddConfig(string dragonName, List<int> dragonBallIdList, DragonBallTask task)
        {
            AddConfig(dragonName, dragonBallIdList.ConvertAll(id => (Msg.PCK)id), task);
        }
    }
}
