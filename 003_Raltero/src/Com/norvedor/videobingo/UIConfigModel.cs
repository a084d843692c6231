/*
 * Loads a JSON UI layout into per-canvas trees. One tree set holds rect-transform nodes and the
 * other holds skin nodes; both are looked up by canvas key and game-object name. The helper
 * methods build those keys from the device type.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UIConfigModel : VBModel
    {
        /// <summary>
        /// Canvas name to tree of UIRectTransformVO nodes; _skinData holds UISkinVO nodes the same
        /// way.
        /// </summary>
        private Dictionary<string, KTree> _transformData;
        private Dictionary<string, KTree> _skinData;

        [Inject]
        public ConfigModel configModel { get; set; }

        /// <summary>
        /// Rebuilds both dictionaries from scratch, so earlier data is discarded. Both sections
        /// must be present as JSON objects.
        /// </summary>
        public void LoadDataFromString( string data )
        {
            _transformData = new Dictionary<string, KTree>();
            _skinData = new Dictionary<string, KTree>();
            JObject jObject = JObject.Parse(data);
            ParseTransformData(jObject[UIConfigConsts.TRANSFORM_DATA] as JObject);
            ParseSkinData(jObject[UIConfigConsts.SKIN_DATA] as JObject);
        }

        private void ParseSkinData(JObject jObject)
        {
            // Canvas entries whose value is not an object are skipped; a repeated name is logged
            // and the exception thrown.
            foreach (KeyValuePair<string, JToken> jProperty in jObject)
            {
                if (jProperty.Value.GetType() == typeof(JObject))
                {
                    var canvasName = jProperty.Key;

                    if (!_skinData.ContainsKey(canvasName))
                    {
                        // Each canvas gets its own tree, starting with no parent node.
                        _skinData[canvasName] = ParseSkinData(new KTree(), null, jProperty.Value as JObject);                        
                    }
                    else
                    {
                        LogException e = new LogException("[UIConfig Model]: Skin Data Canvas Name Already Exists: " +jProperty.Key);
                        VBLog.LogHandledException(e);
                        throw e;
                    }
                }                
            }
        }

        /// <summary>
        /// Walks the object recursively; the tree is filled in place and the return value is not
        /// needed. A SKIN_KEY entry becomes a node, and later nested objects in the same object
        /// become its children. Example: canvas {SKIN_KEY: A, "x": {SKIN_KEY: B, "y": {SKIN_KEY:
        /// C}}} gives A &gt; B &gt; C. Nested objects listed before the key attach to the outer
        /// parent instead.
        /// </summary>
        private KTree ParseSkinData(KTree tree, KTreeNode root, JObject jObject)
        {
            foreach (KeyValuePair<string, JToken> jProperty in jObject)
            {
                if (jProperty.Key == UIConfigConsts.SKIN_KEY)
                {
                    // JSON fields that UISkinVO lacks are ignored.
                    var serializerSettings = new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore };
                    var skinVo = (UISkinVO)JsonConvert.DeserializeObject(jProperty.Value.ToString(), typeof(UISkinVO), serializerSettings);
                    var node = KTreeNode.CreateNode(skinVo.gameObjectName, skinVo, root);
                    if (tree.root == null)
                    {
                        // The first node found becomes the tree root. Each later node is added
                        // under the current parent and becomes the parent for the objects that
                        // follow.
                        root = tree.root = node;
                    }
                    else
                    {
                        root = tree.AddChildNodeAt(root, node);
                    }
                }
                else if (jProperty.Value.GetType() == typeof(JObject))
                {
                    ParseSkinData(tree, root, jProperty.Value as JObject);
                }
            }

            return tree;
        }

        private void ParseTransformData(JObject jObject)
        {
            foreach (KeyValuePair<string, JToken> jProperty in jObject)
            {
                if (jProperty.Value.GetType() == typeof(JObject))
                {
                    string canvasName = jProperty.Key;

                    if (!_transformData.ContainsKey(canvasName))
                    {
                        _transformData[canvasName] = ParseTransformData(new KTree(), null, jProperty.Value as JObject);
                    }
                    else
                    {
                        LogException e = new LogException("[UIConfig Model]: Transform Data Canvas Name Already Exists: " + jProperty.Key);
                        VBLog.LogHandledException(e);
                        throw e;
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as the skin version, building nodes from TRANSFORM_KEY entries as
        /// UIRectTransformVO.
        /// </summary>
        private KTree ParseTransformData(KTree tree, KTreeNode root, JObject jObject)
        {
            foreach (KeyValuePair<string, JToken> jProperty in jObject)
            {
                if (jProperty.Key == UIConfigConsts.TRANSFORM_KEY)
                {
                    UIRectTransformVO child = (UIRectTransformVO)JsonConvert.DeserializeObject(jProperty.Value.ToString(), typeof(UIRectTransformVO));
                    KTreeNode node = KTreeNode.CreateNode(child.gameObjectName, child, root);
                    if (tree.root == null)
                    {
                        root = tree.root = node;
                    }
                    else
                    {
                        root = tree.AddChildNodeAt(root, node);
                    }
                }
                else if (jProperty.Value.GetType() == typeof(JObject))
                {
                    ParseTransformData(tree, root, jProperty.Value as JObject);
                }
            }

            return tree;
        }

        /// <summary>
        /// An unknown canvas key throws KeyNotFoundException from the dictionary indexer, as in the
        /// other getters.
        /// </summary>
        public UIRectTransformVO GetTransformDataFor( string key, string gameObjectName )
        {
            return (UIRectTransformVO) _transformData[key].Find(gameObjectName).data;
        }
        
        public KTreeNode GetTransformNodeFor( string key, string gameObjectName )
        {
            return _transformData[key].Find(gameObjectName);
        }

        public KTree GetTransformData(string key)
        {
            return _transformData[key];
        }
        
        public KTree GetSkinData(string key)
        {
            return _skinData[key];
        }

        public KTreeNode GetSkinNodeFor(string key, string gameObjectName)
        {
            return _skinData[key].Find(gameObjectName);
        }

        public string GetKeyForWagerScreen()
        {
            // The tag is followed by the tablet suffix unless configModel.isPhone is set, then the
            // phone suffix; HUD and main game follow the same rule.
            return !configModel.isPhone ? UIConfigConsts.TAG_WAGER_SCREEN + UIConfigConsts.KEY_TABLET : UIConfigConsts.TAG_WAGER_SCREEN + UIConfigConsts.KEY_PHONE;
        }

        public string GetKeyForHUD()
        {
            return !configModel.isPhone ? UIConfigConsts.TAG_COMMON_HUD + UIConfigConsts.KEY_TABLET : UIConfigConsts.TAG_COMMON_HUD + UIConfigConsts.KEY_PHONE;
        }

        public string GetKeyForMainGame()
        {
            return !configModel.isPhone ? UIConfigConsts.TAG_MAIN_GAME + UIConfigConsts.KEY_TABLET : UIConfigConsts.TAG_MAIN_GAME + UIConfigConsts.KEY_PHONE;

        }

        public string GetKeyForMetaGame()
        {
            // The meta-game key has no device suffix.
            return UIConfigConsts.TAG_META_GAME;
        }

        public string GetKeyForDISkinnableObjects()
        {
            // The key is the name of the skinnable object held by ReferenceCache.
            return ReferenceCache.instance.gameObjectRefs.GetDISkinnableObject().name;
        }
    }
}
