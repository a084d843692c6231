/*
 * Holds a card's cell views sorted by id and passes per-cell requests on to them. Cell ids also
 * serve as indexes into the symbol and daub-state lists, so those lists need an entry at every id
 * present. Sprite lookup goes through assetManager, which the card mediator assigns after
 * InitView.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoCardView : VBSceneView
  {
    public MetaBingoAssets assetManager;
    private List<MetaBingoCellView> _cells;

    private MetaBingoCellView _metaDaub;

    public override bool InitView()
    {
      base.InitView();

      MetaBingoCellView[] cells = GetComponentsInChildren<MetaBingoCellView>(true);

      _cells = new List<MetaBingoCellView>();
      _cells.AddRange(cells);
      // Sort uses the cells' CompareTo, so the list ends up ordered by id.
      _cells.Sort();

      foreach (MetaBingoCellView cell in _cells)
      {
        cell.Init();
      }

      return true;
    }

    /// <summary>
    /// Linear search that returns null when no cell has that id.
    /// </summary>
    public MetaBingoCellView GetCellById(int id)
    {
      foreach (MetaBingoCellView cell in _cells)
      {
        if (cell.id == id)
        {
          return cell;
        }
      }

      return null;
    }

    /// <summary>
    /// When no cell matches, the previous selection stays; if two cells shared an id, the later one
    /// in sorted order would win.
    /// </summary>
    public void SelectMetaDaub(int id)
    {
      foreach (MetaBingoCellView cell in _cells)
      {
        if (cell.id == id)
        {
          _metaDaub = cell;
        }
      }
    }

    public void UpdateSymbols(List<int> symbolsData)
    {
      foreach (MetaBingoCellView cell in _cells)
      {
        // A cell's id picks its symbol: id 3 reads symbolsData[3], and the sprite named "icon "
        // plus that value is used for both images.
        cell.ResetView(GetSpriteById(symbolsData[cell.id]));
      }
    }

    private Sprite GetSpriteById(int id)
    {
      return assetManager.References.GetSpriteByName("icon " + id);
    }

    public void UpdateDaubState(List<int> daubState)
    {
      foreach (MetaBingoCellView cell in _cells)
      {
        cell.UpdateState(daubState[cell.id]);
      }
    }

    /// <summary>
    /// Uses the cell that SelectMetaDaub stored.
    /// </summary>
    public void PlayMetaDaub(OnMetaBingoDaubAnimCallback callback)
    {
      _metaDaub.PlayMetaDaub(callback);
    }

    public void PlayAutoDaub(int id, OnMetaBingoDaubAnimCallback callback)
    {
      MetaBingoCellView currentCell = GetCellById(id);
      currentCell.PlayDaub(callback);
    }

    public void UpdateBingoHiglightForCellId(int id)
    {
      MetaBingoCellView currentCell = GetCellById(id);
      currentCell.EnableBingoHiglight();
    }

    public void UpdateHighlightsForCellId(int id)
    {
      MetaBingoCellView currentCell = GetCellById(id);
      currentCell.EnableAnticipation();
    }

    /// <summary>
    /// Hands the reset to each cell's ResetViewVO overload, not to the sprite overload that
    /// UpdateSymbols uses.
    /// </summary>
    public override void ResetView(ResetViewVO vo)
    {
      foreach (MetaBingoCellView cell in _cells)
      {
        cell.ResetView(vo);
      }
    }
  }
}
