/*
 * Groups bingo patterns by their patternType and tracks which types are offered. Patterns arrive
 * as a list or as JSON, and every load path runs Init, which transposes each overlay and rebuilds
 * the type buckets. UpdateAvailableTypes later narrows availablePatternTypes according to which of
 * the extra and bonus options are on.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenject;

namespace com.norvedor.videobingo
{
    public class PatternsModel : VBModel
    {
        [Inject]
        public ConfigModel configModel { get; set; }

        public List<string> availablePatternTypes;

        /// <summary>
        /// Starts non-null so InitWithData can assign patterns without an earlier JSON load.
        /// </summary>
        private PatternsVO vo = new PatternsVO();
        private Dictionary<string, List<Pattern>> patternsByType;

        public PatternsModel()
        {
            patternsByType = new Dictionary<string, List<Pattern>>();
            availablePatternTypes = new List<string>();
        }

        public void InitWithData(List<Pattern> patternList)
        {
            // Uses the given Pattern objects directly, so Init's overlay transpose also changes
            // them for the caller.
            vo.patterns = patternList;
            Init();
        }

        public void LoadData(string data)
        {
            vo = JsonConvert.DeserializeObject<PatternsVO>(data);
            Init();
        }

        public void LoadData(JObject jObject)
        {
            vo = JsonConvert.DeserializeObject<PatternsVO>(jObject.ToString());
            Init();
        }

        private void Init()
        {
            patternsByType.Clear();
            foreach (var p in vo.patterns)
            {
                // The overlay is replaced in place, so the same Pattern objects passed through
                // Init twice are transposed twice.
                p.overlay = Utility.Transpose(p.overlay);
            }

            foreach (var p in vo.patterns)
            {
                // Types go into availablePatternTypes in the order they first appear.
                if (!patternsByType.ContainsKey(p.patternType))
                {
                    patternsByType[p.patternType] = new List<Pattern>();
                    availablePatternTypes.Add(p.patternType);
                }
                patternsByType[p.patternType].Add(p);
            }
        }

        /// <summary>
        /// Rebuilds the list from all loaded patterns. "standard" is always kept, "extra" and
        /// "bonus" are kept only when their flag is true, and any other type is dropped; the
        /// Contains check prevents duplicates. For example, types standard, extra and bonus with
        /// only isBonusAvailable set give [standard, bonus].
        /// </summary>
        public void UpdateAvailableTypes(bool isExtraAvailable, bool isBonusAvailable)
        {
            availablePatternTypes.Clear();
            foreach (var p in vo.patterns)
            {
                if (!availablePatternTypes.Contains(p.patternType))
                {
                    if (isExtraAvailable && (p.patternType == "extra"))
                    {
                        availablePatternTypes.Add(p.patternType);
                    } else if (isBonusAvailable && (p.patternType == "bonus")) {
                        availablePatternTypes.Add(p.patternType);
                    } else if (p.patternType == "standard") {
                        availablePatternTypes.Add(p.patternType);
                    }
                }
            }
        }

        public string GetPatternTypeFromId(int id)
        {
            // Scans every bucket and returns the type of the first pattern with this id, or an
            // empty string if none has it.
            foreach(var kp in patternsByType)
            {
                foreach (var v in kp.Value)
                {
                    if (v.patternId == id)
                    {
                        return v.patternType;
                    }
                }
            }
            return "";
        }

        public List<Pattern> GetPatternsByType(string patternType)
        {
            // Returns null for an unknown type and otherwise the bucket list itself.
            if (!patternsByType.ContainsKey(patternType))
            {
                return null;
            }
            return patternsByType[patternType];
        }
    }
}
