/*
 * Binds one player row of the friendly match ranking: name, score and rank. The user id is stored
 * on the GameObject so FriendyMatchRankPanel can tell which row holds which user.
 */
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;

namespace SOLMEREN.FriendlyMatch
{
    public class FriendyMatchRankItem : MonoBehaviour
    {
        public UILabel Name;
        public UILabel Score;
        public UILabel Rank;

        public void SetData(FriendyMatchRank data)
        {
            GameObjectData.Get(gameObject).SetValue(data.UserId);


            this.Name.text = data.Name;
            this.Score.text = data.Score.ToString();
            Rank.text = data.Rank.ToString();

            // Ranks 1, 2 and 3 name the object a, b and c, and every other rank shares d.
            gameObject.name = data.Rank == 1 ? "a" : data.Rank == 2 ? "b" : data.Rank == 3 ? "c" : "d";
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }

}
