/*
 * Maps symbol sprites by name for lookup, and Init must run before GetSpriteByName. A missing name
 * is logged twice and then thrown. OnDestroy drops both collections and asks Unity to unload
 * unused assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoReferenceCache : MonoBehaviour
  {
    public List<Sprite> MetaBingoSymbols;

    private Dictionary<string, Sprite> _spriteMap;

    public void Init()
    {
      _spriteMap = new Dictionary<string, Sprite>(MetaBingoSymbols.Count);

      foreach (Sprite sprite in MetaBingoSymbols)
      {
        // Dictionary.Add throws on a duplicate sprite name.
        _spriteMap.Add(sprite.name, sprite);
      }
    }

    public Sprite GetSpriteByName(string spr)
    {
      if (_spriteMap.ContainsKey(spr))
      {
        return _spriteMap[spr];
      }
      var e = new LogException(string.Format("[MetaBingoReferenceCache]: Sprite with id {0} could not be found2", spr));
      VBLog.LogHandledException(e);
      Debug.LogException(e);
      throw e;
    }

    private void OnDestroy()
    {
      MetaBingoSymbols.Clear();
      MetaBingoSymbols = null;

      _spriteMap.Clear();
      _spriteMap = null;

      Resources.UnloadUnusedAssets();
    }
  }
}
