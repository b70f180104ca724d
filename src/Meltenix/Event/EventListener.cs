/*
 * Dispatches one named method to a set of objects through reflection. A listener is bound to a
 * single method name. Add queues an object and caches, per runtime type, every method with that
 * name, keyed by parameter count. SendEvent attaches the queued additions, drops the queued
 * removals, and then invokes, on each member, the cached method whose parameter count matches the
 * number of arguments. Because Add and Remove only touch the queues, calling them from an invoked
 * method does not change the list being iterated. The method cache is static and shared by all
 * listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;


namespace Meltenix.Event
{
    public class EventListener 
    {
        
        
        
        /// <summary>
        /// These are the active members; the list only changes at the start of SendEvent.
        /// </summary>
        protected List<object> MyList = new List<object> ();
        private List<object> Trash = new List<object> ();
        private List<object> NewMember = new List<object> ();
        private string function;
       
        /// <summary>
        /// EventListener 觸發事件執行
        /// </summary>
        /// <param name="e">要觸發的函式名稱</param>
        public EventListener (string e)
        {
          
            function = e;

            
        }

        /// <summary>
        /// 方法庫用來存放 多型類別的 反射方法
        /// </summary>
        static private Dictionary<System.Type, MethodName> MethodBook = new Dictionary<System.Type, MethodName> ();

      
        /// <summary>
        /// Count includes members that are added but not yet attached, and it does not subtract
        /// pending removals.
        /// </summary>
        public int Count {
            get {
                return MyList.Count + NewMember.Count;
            }
        }

            
        /// <summary>
        /// A one-off call: a temporary listener invokes function on user with sendObj immediately.
        /// </summary>
        public static void Call(object user, string function, params object[] sendObj)
        {
            EventListener E = new EventListener(function);

            E.Add(user);

            E.SendEvent(sendObj);
        }

        public EventListener Add (object a)
        {
            // The reflection scan happens here, so SendEvent only reads the cache. A type and name
            // pair is scanned only the first time it is seen.
            ReadType (a.GetType (), function);
            
            NewMember.Add (a);
            
            return this;
        }

        /// <summary>
        /// Removal is deferred. The result only says whether the object is already active, so an
        /// object that was just added returns false.
        /// </summary>
        public bool Remove (object a)
        {
            Trash.Add (a);
            return MyList.Contains (a);
        }


        public void SendEvent (params  object[] Obj)
        {

            AttachNewMember ();
            ClearTrash ();

            foreach (object a in  MyList) {
                
                System.Type type = a.GetType ();
                // The method is chosen by argument count: two arguments select the method of that
                // name with two parameters. Only one method is kept per count. When none matches,
                // the result is null and the member is skipped.
                MethodInfo m = MethodBook [type] [function] [Obj.Length];


                if (m != null) {
                    m.Invoke (a, Obj);
                }
                
                
                
            }
        }


        private void ClearTrash ()
        {
            if (Trash.Count <= 0) {
                return; 
            }
            
            foreach (object a in Trash) {
                MyList.Remove (a);
                
            }
            Trash = new List<object> ();

        }

        private void AttachNewMember ()
        {
            if (NewMember.Count <= 0) {
               
                    return; 
                
            }
           foreach (object a in NewMember) {
                MyList.Add (a);
            }
            NewMember = new List<object> ();
        }

        /// <summary>
        /// Reads the type.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="func">Func.</param>
        static private void ReadType (System.Type type, string func)
        {
            
          

            // 如果該類別沒有在字典內就補上
            if (!MethodBook.ContainsKey (type)) {
                MethodBook [type] = new MethodName ();
               
            }
          
            // 如果該類別內沒有符合該函式的名稱就補上
            if (!MethodBook [type].ContainsKey (func)) {
                
                
                MethodBook [type] [func] = new MethodIndex ();

                // 讀出該類別所有方法 並把符合該方法存入
                
                MethodInfo[] ms = type.GetMethods (BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                foreach (MethodInfo m in ms) {
                    if (m.Name == func) {
                         MethodBook [type] [func] [m.GetParameters ().Length] = m;
                       
                    }
                }

            }
        
        }

        /// <summary>
        /// func
        /// </summary>
        private class MethodName : Dictionary<string, MethodIndex>
        {
            public MethodName ()
            {
            }
        }

        /// <summary>
        /// arg
        /// </summary>
        private class MethodIndex
        {
            /// <summary>
            /// Maps a parameter count to a method. The getter returns null for a count that has no
            /// method instead of throwing.
            /// </summary>
            private Dictionary<int, MethodInfo> Index = new Dictionary<int, MethodInfo> ();

            public MethodInfo this [int index] {
                get {
                    if (Index.ContainsKey (index)) {
                        return Index [index];
                    } else {
                        return null;
                    }
                }

                set {
                        Index [index] = value; 
                    
                }
            }
        }
    }


}
