/*
 * Runs named methods on objects after a delay, once or repeatedly. A single hidden TimeEvent
 * component, created on the first Add, drives all the timers. Each timer adds frame time in Update
 * and, once it reaches its limit, invokes the method through a temporary EventListener. Stop only
 * marks timers; they leave the list at the start of the next Update. ResetTime restarts all timers
 * of an object.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Meltenix.Event {
	public class TimeEvent : MonoBehaviour{
		private class TimeEventSub : Object {
			public object User;
			public string Function;
			private float  FinalTime;
			private float  TimeCount;

			private bool isLoop;

			public TimeEventSub(object user , float time , string function , bool loop){
				User = user;
				FinalTime = time ;
				isLoop = loop;
                Function = function;
			}

			public void Reset(){
				TimeCount = 0;
			}

			public  bool Update(float deltaTime){
				
				TimeCount += deltaTime;
				// For example, a time of 1 with 0.4 s frames fires on the third frame, when the
				// count reaches 1.2. A looping timer then restarts at 0 and drops the 0.2
				// overshoot.
				if( FinalTime <= TimeCount ){

					new EventListener (Function).Add (User).SendEvent ();

					if (isLoop) {

						TimeCount = 0;
						return false;
					}

					// Returning true tells Update to put this one-shot timer on the removal list.
					return true;
				}
				return false;
			} 

		}

        static TimeEvent Mono;

		static List<TimeEventSub> Events = new List<TimeEventSub> ();

        static List<TimeEventSub> RemoveList = new List<TimeEventSub>();

		public static void Add(object user, float time, string function){
			Add (user, time, function, false);
		}

		public static void Add(object user , float time , string function , bool isloop ){
			if (Mono == null) {
				CreateMono ();
			}
            Events.Add(new TimeEventSub(user, time, function, isloop));
		}

		public static void Stop(object user , string function){
			foreach (TimeEventSub E in Events) {

				if( E.User == user && E.Function == function){
					RemoveList.Add(E);
				}
			}
		}

		public static void Stop(object user){
			foreach (TimeEventSub E in Events) {
			
				if( E.User == user ){
					RemoveList.Add(E);

				}
			}
		}


		public static void ResetTime(object user){
			foreach (TimeEventSub E in Events) {
				if( E.User == user ){

					E.Reset();
				}
			}
		}

		static void CreateMono(){
			Mono = new GameObject ("TimeEvent").AddComponent<TimeEvent> ();
			Mono.gameObject.hideFlags = HideFlags.HideInHierarchy;
		}

		void Update(){
			
			float deltaTime = Time.deltaTime;

            foreach (TimeEventSub E in RemoveList)
            {
                Events.Remove(E); 
                Destroy(E);
            }
            RemoveList = new List<TimeEventSub>();

			// The loop iterates a copy, so a fired callback can add timers without breaking the
			// enumeration.
			foreach (TimeEventSub E in Events.ToArray()) {

                if (E.Update(deltaTime))
                {
                   RemoveList.Add(E);
                }
			}



		}
	}
}
