/*
 * Scene view that turns on its own Canvas when initialised and passes a save request, with the
 * back-to-bingo flag, to listeners of saveMeta.
 */
using UnityEngine;

using Zenject;

using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
  public class MetagameContainer : VBSceneView
  {
    public Signal< bool > saveMeta;
    private Canvas       metaCanvas;

    public override bool InitView()
    {
      base.InitView();
      // saveMeta only exists after InitView, so listeners can be added only once it has run.
      saveMeta = new Signal< bool >();
      metaCanvas = gameObject.GetComponent< Canvas >();
      if ( metaCanvas != null )
      {
        metaCanvas.enabled = true;
      }
      return true;
    }

    public void SaveMetagameData( bool isBackToBingoClicked )
    {
      saveMeta.Dispatch( isBackToBingoClicked );
    }
  }
}
