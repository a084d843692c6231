using UnityEngine;

/// <summary>
/// A bet/deal button of the game: its tk2d sprite (tinted by the game to show the button greyed out)
/// and whether it is active, i.e. takes presses.
/// </summary>
public class DWButton : MonoBehaviour
{
    public bool isActive = true;

    private tk2dBaseSprite _sprite;

    public tk2dBaseSprite sprite
    {
        get
        {
            if (_sprite == null)
            {
                _sprite = GetComponent<tk2dBaseSprite>();
            }
            return _sprite;
        }
    }
}
