/*
 * Wraps one WWW download. Start creates the request from path and, if given a user and function,
 * registers a WWWEvent that calls that method when the download finishes. The implicit conversions
 * read the result as a texture, text, an audio clip or an asset bundle's main GameObject. They all
 * dereference www, so Start must be called before any conversion.
 */
using UnityEngine;

namespace Meltenix.Event {
	public class NetFile {
		public string name;
		public string path;
		public WWW www;

		public NetFile(string n ,string p ){
			name = n;
			path = p;
		}	

		/// <summary>
		/// isDone is false both before Start and while the download is still running.
		/// </summary>
		public bool isDone{
			get{
				if( www != null){
					return www.isDone;
				}else{
					return false;
				}
			}
		}


		public void Start(object user, string function){
			Start();
			WWWEvent.Add (www, user, function);
		}

		public void Start(){
			www = new WWW (path);
		}


		static public implicit operator Texture( NetFile a ){
			return a.www.texture;
		}

		static public implicit operator string(NetFile a ){
			return a.www.text;
		}
		static public implicit operator AudioClip(NetFile a ){
		    
			return a.www.audioClip;
		}

		static public implicit operator GameObject(NetFile a ){
			return a.www.assetBundle.mainAsset as GameObject ;
		}
	}
}
