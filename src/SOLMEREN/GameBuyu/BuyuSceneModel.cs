/*
 * Singleton store for fishing-scene state: the current boss object and its id, two flags, and a
 * list of small game objects. Any caller can read or replace these without checks.
 */
using System.Collections.Generic;
using Msg;
using UnityEngine;
using SOLMEREN.Common;

using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
	public class BuyuSceneModel : Singleton<BuyuSceneModel>
	{
        private IBoss boss;
		
        public IBoss Boss
        {
			get
            {
                return boss;
            }
            set
            {
                this.boss = value;
            }
        }

        private int bossId;
		
        public int BossId
        {
			get
            {
                return bossId;
            }
            set
            {
                this.bossId = value;
            }
        }

		public bool JiJiaShouState;
		public bool JiJiaPanelShow;
		
		/// <summary>
		/// Starts as an empty list, so callers can add to it without a null check.
		/// </summary>
		private List<GameObject> smallJiJias=new List<GameObject>();
		
		public List<GameObject> SmallJiJias
		{
			get{return this.smallJiJias;}
			set{smallJiJias=value;}
		}
	}
}
