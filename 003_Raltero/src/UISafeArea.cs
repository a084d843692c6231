/*
 * Fits a RectTransform's left and right offsets to Screen.safeArea, checking every frame, in edit
 * mode as well, and reapplying only when the safe area changes.
 */
using UnityEngine;

[ExecuteAlways]
public class UISafeArea : MonoBehaviour
{
    [SerializeField]
    private float androidMargin = 10f;

    private RectTransform _rect;
    /// <summary>
    /// Starts as a zero rect, so the first Refresh applies any non-zero safe area.
    /// </summary>
    private Rect lastSafeArea = new Rect(0, 0, 0, 0);

    // Start is called before the first frame update
    void Start()
    {
        _rect = GetComponent<RectTransform>();
        Refresh();
    }

    // Update is called once per frame
    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        Rect safeArea = Screen.safeArea;

        if (safeArea != lastSafeArea)
        {
            ApplySafeArea(safeArea);
        }
    }

    private void ApplySafeArea(Rect r)
    {
        lastSafeArea = r;
        
        float minX;
        float maxX;
        
        // On Android with a horizontal inset, androidMargin goes on the side opposite the inset,
        // which is the left side when x is 0.
        if (Application.platform == RuntimePlatform.Android && Screen.width != r.width)
        {
            if (r.position.x == 0)
            {
                minX = androidMargin;
                maxX = r.width - Screen.width;
            }
            else
            {
                minX = r.position.x;
                maxX = (r.width - Screen.width) - androidMargin + minX;
            }
        }
        else
        {
            minX = r.position.x;
            // For example, screen 1080, x 80, width 920: minX is 80 and maxX is -160 + 80 = -80.
            maxX = (r.width - Screen.width) + minX;
        }

        _rect.offsetMin = new Vector2(minX, _rect.offsetMin.y);
        _rect.offsetMax = new Vector2(maxX, _rect.offsetMax.y);
    }
}
