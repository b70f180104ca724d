/*
 * Forwards Unity's per-frame Update and OnGUI calls to registered objects. Add places an object in
 * both listeners. A hidden UpdateEvent component, created on the first Add, then invokes each
 * object's own zero-argument Update and OnGUI methods. An object that lacks one of these methods
 * is skipped by that listener.
 */
using UnityEngine;

namespace Meltenix.Event
{
    public  class UpdateEvent : MonoBehaviour
    {
         static UpdateEvent Mono  ;
        
        static EventListener Lis_Update = new EventListener ("Update");
        static EventListener Lis_OnGUI = new EventListener ("OnGUI");

        /// <summary>
        /// 移除所有事件
        /// </summary>
        /// <param name="user">User.</param>
        public static bool Remove (object user)
        {

            Lis_Update.Remove (user);
            // The result reflects only the OnGUI listener. It is true only if the object was
            // already attached there.
            return Lis_OnGUI.Remove (user);
        }

        /// <summary>
        /// 增加事件至Listener中
        /// </summary>
        /// <param name="user">要增加的物件用來綁定事件</param>
        public static void Add (object user)
        {
            if (Mono == null) {
                CreateMono ();
            }

            Lis_Update.Add (user);
            Lis_OnGUI.Add (user);
           
        }


        /// <summary>
        /// 創造一個MONO 
        /// </summary>
        static void CreateMono ()
        {

            Mono = new GameObject ("UpdateEvent").AddComponent<UpdateEvent> ();
            Mono.gameObject.hideFlags = HideFlags.HideInHierarchy;

        }

        void Update ()
        {

            // Count includes pending additions, so the first SendEvent after an Add attaches them.
            if (Lis_Update.Count > 0) {
                Lis_Update.SendEvent ();
            }
            

        }

        void OnGUI ()
        {
            if (Lis_OnGUI.Count > 0) {
                Lis_OnGUI.SendEvent ();
            }
        }
    }
}
