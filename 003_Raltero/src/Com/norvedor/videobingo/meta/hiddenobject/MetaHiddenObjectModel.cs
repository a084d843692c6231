/*
 * Holds per-session state for the hidden-object meta game: the engine config of level nodes, the
 * latest spin result, decorative choices per level, hint and cooldown values, and the objects that
 * are on screen and already revealed. The binder binds it as a singleton, and the spin-result,
 * save, completion and option commands read and write that one instance. The two reset methods
 * clear per-level progress; node completion also zeroes the hint count, while a save keeps it. The
 * lookup methods scan engineConfig.nodes linearly by node id and fall back to 0 or an empty string
 * when no id matches.
 */
using com.norvedor.videobingo.model;
using com.norvedor.videobingo.arcade.model;
using com.norvedor.videobingo.arcade.view;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using com.norvedor.videobingo.util;

namespace com.norvedor.videobingo.meta.hiddenobject
{

    /// <summary>
    /// Record of one revealed object, serialised as an object with a single "id" key in save and
    /// completion requests.
    /// </summary>
    public class RevealedObject
    {
        [JsonProperty("id")]
        public int id ;

        public RevealedObject(int id)
        {
            this.id = id;
        }
    }
    
	public class MetaHiddenObjectModel : MetagameModel 
	{
		public MetaHiddenObjectGameEngine engineConfig{
			get;
			set;
		}
		public MetaHiddenObjectSpinResultVO resultVO { get; set; }
        public Dictionary<int, int> selectedDecorativeOptions { get; set; }
        public bool isFTUEAvailable { get; set; }
        public int backgroundClickCount { get; set; }
        public bool isHintAvailable { get; set; }
        public float hintCooldownDuration { get; set; }
        public float currentHintCooldownTime { get; set; }
        /// <summary>
        /// Scene objects of the current level; the save command reads a HiddenObjectItemView from
        /// each one to build per-object state, so every entry needs that component.
        /// </summary>
        public List<GameObject> activeObjectsInLevel { get; set; }
        /// <summary>
        /// Ids found so far in this level; AddRevealedObject keeps them distinct, and save and
        /// completion requests send this list.
        /// </summary>
        public List<RevealedObject> revealedObjects { get; set; }
        public int hintsUsedInCurrentLevel { get; set; }



        /// <summary>
        /// The collections start empty and non-null, so Add, Clear, Find and the save loop work
        /// before any server data is merged in.
        /// </summary>
        public MetaHiddenObjectModel()
		{
            activeObjectsInLevel = new List<GameObject>();
            selectedDecorativeOptions = new Dictionary<int, int>();
            revealedObjects = new List<RevealedObject>();
            currentHintCooldownTime = 0f;
            hintsUsedInCurrentLevel = 0;
        }

        public void AddRevealedObject(RevealedObject revealedObject){
            
            // Linear scan by id. A duplicate is reported as a handled exception and not added; for
            // example, adding id 7 twice leaves one entry and logs "Skipping ID Exists : 7".
            RevealedObject isExist = revealedObjects.Find(o => o.id == revealedObject.id);
            if(isExist == null){
                revealedObjects.Add(revealedObject);
            }else{
                VBLog.LogHandledException(new Exception("Skipping ID Exists : " + revealedObject.id));
            }
            
        }

        /// <summary>
        /// Merges level-to-option pairs into the stored map. Matching keys are overwritten, other
        /// keys are kept, and a null map changes nothing. Example: stored {1:2, 2:5} merged with
        /// {1:3} gives {1:3, 2:5}.
        /// </summary>
        public void UpdateDecorativeOptions(Dictionary<int, int> data)
        {
            if (data != null)
            {
                foreach (KeyValuePair<int, int> t in data)
                {
                    selectedDecorativeOptions[t.Key] = t.Value;
                }
            }
        }

		/// <summary>
		/// Clears per-level progress after a node is finished: click count, hint counter, revealed
		/// ids and active objects, and hints are enabled again.
		/// </summary>
		public override void ResetOnNodeComplete ()
		{
			backgroundClickCount = 0;
            hintsUsedInCurrentLevel = 0;
            isHintAvailable = true;
			revealedObjects.Clear();
			activeObjectsInLevel.Clear();
        }

        /// <summary>
        /// Same clearing as ResetOnNodeComplete, except that hintsUsedInCurrentLevel is kept, so
        /// the count carries across a save.
        /// </summary>
        public override void ResetOnSave()
        {
            backgroundClickCount = 0;
            isHintAvailable = true;
            
            revealedObjects.Clear();
            activeObjectsInLevel.Clear();
        }

        /// <summary>
        /// Returns the matching node's roomId plus one, so room 0 maps to template 1 and 0 is left
        /// to mean that no node matched currentLevel.
        /// </summary>
        public int GetRoomTemplateId()
        {
            foreach (MetaLevelInfo level in engineConfig.nodes)
            {
                if (level.id == currentLevel)
                {
                    return level.roomId + 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns an empty string when no node has the given id.
        /// </summary>
        public string GetRoomName(int level)
        {
            foreach (MetaLevelInfo node in engineConfig.nodes)
            {
                if (node.id == level)
                {
                    return node.name;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns an empty string when no node has the given id.
        /// </summary>
        public string GetLocationName(int level)
        {
            foreach (MetaLevelInfo node in engineConfig.nodes)
            {
                if (node.id == level)
                {
                    return node.locationName;
                }
            }

            return "";
        }

        /// <summary>
        /// Returns 0 when no node has the given id.
        /// </summary>
        public override int GetCollectiblesRequiredForLevel(int level)
        {
            foreach (MetaLevelInfo node in engineConfig.nodes)
            {
				if (node.id == level) {
					return node.collectiblesRequired;
				}
			}

			return 0;
		}
	}
}
