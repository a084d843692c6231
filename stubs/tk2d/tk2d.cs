// Stand-in for 2D Toolkit (tk2d): tk2dSpriteCollectionData, tk2dBaseSprite, tk2dSprite, tk2dAnimatedSprite, tk2dTextMesh, tk2dButton, tk2dCamera
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
    public string name;
}

/// <summary>A sprite sheet: sprite ids are indexes into spriteDefinitions.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

    /// <summary>The id of the named sprite; an unknown name logs an error and gives 0, the first sprite.</summary>
    public int GetSpriteIdByName(string name)
    {
        for (int i = 0; i < spriteDefinitions.Length; i++)
        {
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name) return i;
        }
        Debug.LogError("tk2dSpriteCollectionData: no sprite named " + name);
        return 0;
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    [SerializeField] private int _spriteId;
    [SerializeField] private Color _color = Color.white;

    public int spriteId
    {
        get { return _spriteId; }
        set { _spriteId = value; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    /// <summary>Shows the named sprite of the collection.</summary>
    public void SetSprite(string spriteName)
    {
        spriteId = GetSpriteIdByName(spriteName);
    }

    public int GetSpriteIdByName(string name)
    {
        if (Collection == null)
        {
            Debug.LogError("tk2dBaseSprite: no sprite collection to find " + name);
            return 0;
        }
        return Collection.GetSpriteIdByName(name);
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

/// <summary>A sprite that steps through frames (sprite ids) while playing.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
    public bool Playing { get; private set; }

    public void Play()
    {
        Playing = true;
    }

    public void Stop()
    {
        Playing = false;
    }
}

/// <summary>Text drawn with a bitmap font; changes to text, colour and scale show after Commit.</summary>
public class tk2dTextMesh : MonoBehaviour
{
    [SerializeField] private string _text = "";
    [SerializeField] private Color _color = Color.white;
    [SerializeField] private Vector3 _scale = Vector3.one;
    public int maxChars = 16;
    private string committedText = "";

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; }
    }

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public Vector3 scale
    {
        get { return _scale; }
        set { _scale = value; }
    }

    public void Commit()
    {
        committedText = _text;
    }

    /// <summary>Characters drawn from the committed text: all of them up to maxChars, newlines not counted.</summary>
    public int NumDrawnCharacters()
    {
        int count = 0;
        foreach (char c in committedText)
        {
            if (c != '\n') count++;
        }
        return Mathf.Min(count, maxChars);
    }
}

public class tk2dButton : MonoBehaviour
{
}

/// <summary>The 2D Toolkit camera; inst is the one in the scene.</summary>
public class tk2dCamera : MonoBehaviour
{
    public static tk2dCamera inst;

    public Camera mainCamera => GetComponent<Camera>();

    protected virtual void Awake()
    {
        inst = this;
    }
}
