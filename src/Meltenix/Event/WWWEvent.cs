/*
 * Waits for a WWW request and then calls a named method on a user object, passing the WWW first
 * and then any extra arguments. Each instance registers itself with UpdateEvent, which polls
 * isDone every frame through its private Update. The instance unregisters when the request
 * finishes, so the callback runs once.
 */
using UnityEngine;
using System.Collections.Generic;
using Meltenix.Event;

namespace Meltenix.Event {
	public class WWWEvent {
		private WWW              www ;         // file data
		private EventListener    DoneEvent;    // done event
		public float             CostTime;     // download elapsed time
		private object[]         Arg = new object[0];          // arg

		public WWWEvent (WWW url , object user , string function , params object[] arg )
		{
            UpdateEvent.Add(this);
            www = url;
			DoneEvent = new EventListener (function);
			DoneEvent.Add(user);
			Arg = arg;
            
		}

		public static WWWEvent Add(WWW url , object user , string function , params object[] arg){
			
			return new WWWEvent(url, user, function, arg);
		}

		public static WWWEvent Add(string url 	  , object user , string function , params object[] arg){

			return new WWWEvent(new WWW(url), user, function, arg);
		}

		
		
		private void Update()
		{
			CostTime += Time.deltaTime;
            if (www.isDone)
            {
                if (www.error != null)
                {
                    Debug.LogError(www.error);
                }
				UpdateEvent.Remove (this);
				List<object> Args = new List<object>();

				Args.Add(www);

				foreach(object o in Arg){
					Args.Add(o);
				}

				// The receiver needs a method with 1 + arg.Length parameters. For example, two
				// extra arguments need three parameters; otherwise nothing is called.
				DoneEvent.SendEvent (Args.ToArray ());
            }
		}



	}
}
