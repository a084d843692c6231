/*
 * One card cell with two images for its daubed and undaubed looks, two highlight objects and a
 * count label. Daubed state is shown by scaling the daubed image between zero and one, not by
 * toggling it, so InitView, ResetView and UpdateState all work through that scale. Animations use
 * LeanTween and report completion through the callback passed in, which the card mediator turns
 * into a completion signal.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoCellView : VBSceneView, ICustomGridElement, IComparable<MetaBingoCellView>
  {
    [HideInInspector]
    public VBAudioController vbAudioController;

    public int gridX { get; set; }
    public int gridY { get; set; }

    [SerializeField]
    private int _cellId;

    public Image stateDaubed;

    public Image stateNotDaubed;

    public GameObject anticipationHighlight;

    public GameObject bingoHighlight;

    public Text count;

    public int id
    {
      get { return _cellId; }
      set { _cellId = value; }
    }

    public override bool InitView()
    {
      base.InitView();
      // no more z shifting in new grid implementation.
      transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
      // Zero scale hides the daubed image; UpdateState and PlayBounce bring it back by setting its
      // scale to one.
      stateDaubed.transform.localScale = Vector3.zero;
      DisableAnticipation();
      DisableBingoHiglight();
      count.gameObject.SetActive(false);
      return true;
    }

    public override void Cleanup()
    {
      try
      {
        // Destroy here removes the Image components, not their GameObjects.
        Destroy(stateDaubed);
        Destroy(stateNotDaubed);

        anticipationHighlight = null;
        bingoHighlight = null;
      }
      catch (Exception e)
      {
        VBLog.LogHandledException(new LogException("[MetaBingoCellView]: Cleanup: Error", e));
      }
      base.Cleanup();
    }

    /// <summary>
    /// Orders cells by id, which List.Sort in the card view depends on.
    /// </summary>
    public int CompareTo(MetaBingoCellView other)
    {
      return id.CompareTo(other.id);
    }

    public void UpdateCount(int val)
    {
      count.text = val.ToString();
    }
    public void PlayMetaDaub(OnMetaBingoDaubAnimCallback callback)
    {
      // Animates the count label, not a daub image.
      PlayScale(count.gameObject, callback);
    }

    public void PlayDaub(OnMetaBingoDaubAnimCallback callback)
    {
      PlayBounce(stateDaubed.gameObject, callback);
    }

    public void ResetView(Sprite spr)
    {
      stateDaubed.sprite = spr;
      stateNotDaubed.sprite = spr;

      stateDaubed.transform.localScale = Vector3.zero;

      DisableAnticipation();
      DisableBingoHiglight();
    }

    /// <summary>
    /// Anticipation is turned off first, so this call never leaves both highlights showing.
    /// </summary>
    public void EnableBingoHiglight()
    {
      DisableAnticipation();
      bingoHighlight.SetActive(true);
    }

    public void EnableAnticipation()
    {
      anticipationHighlight.SetActive(true);
    }

    public void DisableBingoHiglight()
    {
      bingoHighlight.SetActive(false);
    }

    public void DisableAnticipation()
    {
      anticipationHighlight.SetActive(false);
    }

    /// <summary>
    /// Values other than 1, 0 and -1 leave the cell unchanged. State -1 also shows the count and
    /// hides the undaubed image, and nothing in this method undoes that, so a later 0 only rescales
    /// the daubed image.
    /// </summary>
    public void UpdateState(int state)
    {
      if (state == 1) // daubed
      {
        stateDaubed.transform.localScale = Vector3.one;
      }
      else if (state == 0) // non daubed
      {
        stateDaubed.transform.localScale = Vector3.zero;
      }
      else if (state == -1) // non daubed, only count visible
      {
        count.gameObject.SetActive(true);
        stateNotDaubed.gameObject.SetActive(false);

        stateDaubed.transform.localScale = Vector3.one;
      }
    }

    private void PlayBounce(GameObject go, OnMetaBingoDaubAnimCallback callback)
    {
      vbAudioController.PlaySound("DabGood", false);
      go.transform.localScale = Vector3.one;
      // The shake rotation and the punch scale run in parallel. Only the 0.6 s scale tween calls
      // back, so the callback comes after the 0.5 s rotation has also ended.
      LeanTween.rotateZ(go, 5, 0.5f).setEase(LeanTweenType.easeShake);

      LeanTween.scale(go, Vector3.one * 0.3f, 0.6f).setEase(LeanTweenType.punch).setOnComplete(() => { OnPlayAnimComplete(callback); });
    }

    private void PlayScale(GameObject go, OnMetaBingoDaubAnimCallback callback)
    {
      LeanTween.scale(go, Vector3.one * 2, 0.25f).setEase(LeanTweenType.easeShake).setOnComplete(() => { OnPlayAnimComplete(callback); });
    }

    private void OnPlayAnimComplete(OnMetaBingoDaubAnimCallback callback)
    {
      callback.Invoke();
    }
  }
}
