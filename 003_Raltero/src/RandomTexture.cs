using UnityEngine;
using System.Collections.Generic;

/// Swaps the shared materials of the renderers under searchRoot with shuffled materials from each entry.
/// Renderers under the same r_ root reuse the material picked for that root.
/// Materials can be synced
public class RandomTexture : MonoBehaviour 
{
	/// <summary>
	/// One group of interchangeable materials. syncWith names another entry whose picks this one
	/// copies for the same root.
	/// </summary>
	[System.Serializable]
	public class Entry {
		public string name;
		public Material[] materials;
		public string syncWith;
		
		/// <summary>
		/// Working state, rebuilt on each RandomizeTextures call and cleared at its end.
		/// </summary>
		[System.NonSerialized]
		internal int shuffleIndex = 0;
		[System.NonSerialized]
		internal Dictionary<Transform,int> storedIndices = new Dictionary<Transform, int>();

		[System.NonSerialized]
		internal Entry syncedWith; //Synced entry, because shuffles have to happen at the same time
		[System.NonSerialized]
		internal List<Entry> reverseSyncedWith = new List<Entry>(); //Reverse of above	
	}
	
	public Transform searchRoot; //Where to look for the renderers
	public Entry[] entries;
	
	private void Start() 
	{
		RandomizeTextures();
	}
	/// <summary>
	/// Runs on Start; it can also be called again to reshuffle.
	/// </summary>
	public void RandomizeTextures()
	{
		foreach (Entry e in entries)
		{
			// Null slots are removed first so that shuffling and indexing never return a null
			// material.
			ArrayHelper.Remove(ref e.materials, null);
		
			if (e.syncWith != null)
			{
				foreach (Entry e2 in entries)
				{
					// An empty or self-referencing syncWith is ignored, and only the first entry
					// with the matching name is linked.
					if (e2.name == e.syncWith && e2 != e && e.syncWith.Length > 0)
					{
						e.syncedWith = e2; //Reference to the synced entry
						e2.reverseSyncedWith.Add(e); //Reverse reference
						break;
					}
				}
			}
		}
	
		//Init shuffle indices
		foreach (Entry e in entries)
        	{
			if (e.syncedWith == null)
			{
				if (e.reverseSyncedWith.Count == 0) 
				{
					MathUtil.Shuffle(e.materials);
				}
				else //Reverse syncs, same shuffle but don't cut short
				{
					// Saves the seed so each reverse-synced entry is shuffled with the same random
					// sequence as its source. For example, two lists of the same length end up in
					// the same order.
					int state = Random.seed;
					Random.seed = state;
					MathUtil.Shuffle(e.materials);
					
					for (int i=e.reverseSyncedWith.Count, j=0; j<i; j++) 
					{
						Entry e2 = e.reverseSyncedWith[j];
						Random.seed = state;
						// Shuffle is limited to the shorter length so the shared positions line up
						// between the two lists.
						MathUtil.Shuffle(e2.materials, MathUtil.Min(e.materials.Length, e2.materials.Length));
					}
				}			
			}
		}
		
		//Pass trough all objects
		if (searchRoot)
		{
			Renderer[] renderers = searchRoot.GetComponentsInChildren<Renderer>(true);
			
			// Pass 0 assigns non-synced entries and stores an index per root; pass 1 lets synced
			// entries read those indices, so the order cannot be swapped.
			for (int i=0; i<2; i++) //One to init (excluding the synced ones), one to follow (excluding the non-synced ones).
			{
				foreach (Renderer r in renderers)
				{
					Material[] oldMaterials = r.sharedMaterials;
					int materialCount = oldMaterials.Length;
					bool newMaterialsSet = false;
	
					//Pass trough all the materials on the object.
					for (int j=0; j<materialCount; j++)
					{
						Material oldMat = oldMaterials[j]; //Get the material
				
						//Cross reference every entry
						foreach (Entry e in entries)
						{
							//First loop inits only nonsynced materials, the second loop follows them
							if ((e.syncedWith != null) == (i == 1)) 
							{
								// A material that belongs to no entry is left unchanged.
								if (System.Array.IndexOf(e.materials, oldMat) != -1) //If the entry materials contains this material
								{
									int rootChildIndex = 0; //0 for nonsynced, picks the same number as the generic one if synced
									
									Transform root = GetRoot(r.transform);
									
									bool haveIndex = (root && (e.syncedWith == null) && e.storedIndices.TryGetValue(root, out rootChildIndex));	
									// A stored index is used only if it fits this entry's list;
									// otherwise the entry falls back to its own running index.
									if (e.syncedWith != null && root && e.syncedWith.storedIndices.TryGetValue(root, out rootChildIndex) && rootChildIndex < e.materials.Length) //If set
									{
										haveIndex = true;
									}
									//Otherwise just use the generic with the right part
									if (!haveIndex)
									{
										rootChildIndex = e.shuffleIndex;
									}
									
									// The running index walks through the shuffled list and wraps
									// around. For example, with 3 materials the indices go
									// 0,1,2,0, so renderers under different roots cycle through
									// them.
									Material newMat = e.materials[rootChildIndex];
									//Set the new material
									if (oldMat != newMat)
									{
										oldMaterials[j] = newMat;
										newMaterialsSet = true;
									}
					
									//Fetched the stored index once, don't do it again
									if (haveIndex) break;
									
									//Store what is the currently set material for next time
									if (root) e.storedIndices[root] = rootChildIndex;
									
									e.shuffleIndex++;
									
									if (e.shuffleIndex == e.materials.Length)
									{
										e.shuffleIndex = 0;
									}
								
									break; //Continue to the next material
								}
							}
						}
			
						
					}
	
					//Write back if needed
					if (newMaterialsSet)
					{
						// Assigns the whole array back, because changing an element of
						// sharedMaterials does not update the renderer.
						r.sharedMaterials = oldMaterials;
					}
				}
			}
		}
		
		//Clear stored references now
		foreach (Entry e in entries)
		{
			e.shuffleIndex = 0;
			e.storedIndices.Clear();
			e.syncedWith = null;
			e.reverseSyncedWith.Clear();
		}
	}
	
	//Loop up to the first parent not starting with r_
	private Transform GetRoot(Transform t)
	{
		// Starts from the parent, then skips every ancestor named with r_, so siblings under one
		// r_ group share a root.
		if (t && t != searchRoot) t = t.parent;
		while (t && t.name.StartsWith("r_") && t!=searchRoot) t = t.parent;
		return t;
	}
}
