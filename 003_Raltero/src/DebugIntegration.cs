/*
 * Draws an empty IMGUI debug scroll area near the screen's right edge while the static flag is
 * set; otherwise the component destroys itself once Zenject injects it.
 */
using Raltero.Slots.GameIntegration.Model;
using UnityEngine;
using Zenject;

public class DebugIntegration : MonoBehaviour
{
    //Toggle this to turn this off
    public static bool ACTIVATE_INTEGRATION_DEBUG_MENU = false;
    
    private DiContainer container;
    private Vector2 scrollPosition = Vector2.zero;

    [Inject]
    public void Init(
        DiContainer container
    ) 
    {
        if (!ACTIVATE_INTEGRATION_DEBUG_MENU)
        {
            Destroy(this);
            return;
        }

        this.container = container;
    }

    private void OnGUI()
    {
        if (container == null)
        {
            return;
        }
        // On a 1920x1080 screen the area is x=1415, y=75, 500 wide and 1000 tall, leaving 5 pixels
        // at the right and bottom.
        Rect area = new Rect(
            Screen.width - 505, 
            75,
            500, 
            Screen.height - 80
        );
        scrollPosition = GUI.BeginScrollView(area, scrollPosition, new Rect(0, 0, 500, 525));
        
        Rect buttonPosition = new Rect(250, 0, 250, 30);
        buttonPosition.x = 0;
        buttonPosition.y = 0;

        GUI.EndScrollView();
    }
}
