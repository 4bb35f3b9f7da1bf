/*
 * Unity component that carries an activity id, its activity type and a flag for whether to open
 * the activity window.
 */
using UnityEngine;
using SOLMEREN.Activity;

namespace SOLMEREN.Lobby
{
    public class ACTIconData : MonoBehaviour
    {
         [HideInInspector]
        public int ActID;
        public ActivitiesType ActType;
        public bool IsOpenActWindow;


        
    }
}
