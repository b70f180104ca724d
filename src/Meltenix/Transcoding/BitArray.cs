/*
 * Stores a set of integers and converts it to and from a compact text form such as "1~3,7". Values
 * are added through the indexer, through the params constructor or by parsing that text. data
 * rebuilds the text by scanning from min to max. IntToString and StringToInt wrap these two
 * conversions.
 */
using System.Collections;
using System.Collections.Generic;

namespace Meltenix.Transcoding{
	public class BitArray  {

		Dictionary<int, bool> content = new Dictionary<int, bool> ();
		int max = int.MinValue;
		int min = int.MaxValue;
		public BitArray ()
		{



		}

		public BitArray (params  int[] data)
		{
			foreach(int i in data){
				this[i] = true;
			}

		}

		public BitArray (string data)
		{

			// Each comma-separated entry is either one integer or a first~last range. Entries that
			// fail to parse are ignored, and so are entries with more than one tilde. A range
			// whose first value is above its last adds nothing.
			string[] entries = data.Split (new char[]{','});
		

			foreach (string s in entries) {
			
				if( s.Contains("~")){
					string[] bounds = s.Split (new char[]{'~'});
					int first ;
					int last ;

					if( bounds.Length == 2){

						
						if( int.TryParse(bounds[0],out first) && int.TryParse(bounds[1],out last ) ){

							for ( int i = first; i <= last; i ++){

								this[i] = true;

							}


						}
					}
				}else{

					int i ;

					if(int.TryParse(s , out i )){

						this[i] = true;

					}

				}
			
			}

		}

		public string data
		{
			get{
				if( max == int.MinValue || min == int.MaxValue){
					return string.Empty;
				}
				string r = string.Empty;

				int? start = null;
				int last =  -1;

				// The scan runs one past max, so the missing key there closes the final run. For
				// example, keys 1, 2, 3 and 7 emit "1~3," at i = 4 and "7" at i = 8. Since 8 is
				// max + 1, no trailing comma is added.
				for( int i = min ; i <= max + 1; i ++){
					if (content.ContainsKey (i)) {

						if( start == null){
							start = i ;
						}

						last = i;

					} else if( start != null){
						

						if( start == last ){
							r += start;
						
						}else{
							r += start + "~" + last;
						}

						if( i != max + 1){
							r += ","; 
						}

						start = null;

					}


				}
				return r;
			}

		}

		/// <summary>
		/// Keys come out in dictionary order, which is not necessarily sorted.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator(){

			return  content.Keys.GetEnumerator ();
		}

		public bool this[int key]
		{
			get{
				if (content.ContainsKey (key)) {
					return content [key];
				} else {
					return false;
				}
			}

			set{
				
				// Only true values are stored; setting false removes the key, so content holds
				// just the members.
				if(value ){
					if( key > max ){
						max = key;
					}
					if( key < min){
						min = key;
					}
					content[key] = value;
					
				}else{
					content.Remove( key );
				}
			}
		}

		public void Remove(int item){
			content.Remove (item);

			// When the removed item was an extreme, that bound is recomputed from the remaining
			// keys. An empty set resets the bound to its sentinel, which data treats as empty.
			if( item == max){
				max = int.MinValue;

				foreach( int i in content.Keys){
					if( i > max ){
						max = i;
					}
				}
			}

			if( item == min){
				min = int.MaxValue;

				foreach( int i in content.Keys){
					if( i < min ){
						min = i;
					}
				}
			}
		}

		public int[] ToArray(){

			List<int> all = new List<int>();

			foreach( int i in content.Keys ){
				all.Add(i);
			}

			return all.ToArray();

		}

		public bool Contains(int key){
			return content.ContainsKey (key);
		}

		public static string IntToString(params int[] values){
			return new BitArray (values).data;
		}

		public static int[] StringToInt(string values){
			return new BitArray (values).ToArray ();
		}

		public static implicit operator string(BitArray d){
			return d.data;
		}

	}
}
