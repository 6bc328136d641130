/*
 * Keeps client entries in a CollectionBase list, with range-checked access by position and a
 * substring search over each client's shared file name.
 */
using System;
using System.Collections;
namespace partydj.myclass.filetransfer
{

	public class clientcollection : CollectionBase
	{
		public clientcollection()
		{
		}

		public void AddClient(object client){
			List.Add(client);
		}


		public int GetCount(){
			return List.Count;
		}


		public object GetAt(int npos){

			// An out-of-range position returns null instead of throwing.
			if(npos<0 || npos>=GetCount()) return null;
			object o=List[npos];
			return o;
			
		}

		public ArrayList SearchFiles(string pat){

			
			ArrayList al=new ArrayList();

			for(int i=0;i<List.Count;i++){
				// Every entry must be a clientinfo, or this cast throws.
				clientinfo o=(clientinfo)List[i];
				int n=o.sharedfileName.IndexOf(pat);
				if(n>=0) al.Add(o);
			}

			return al;
			

		}
	}
}
