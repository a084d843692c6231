/*
 * Describes one kind of special ball, with its name, its numberless and colour-matching flags and
 * its announcement audio. Virtual hooks let subclasses react when the ball is picked or a number
 * is daubed. Each instance registers itself by `typeName` in a static lookup during Awake. GetType
 * then resolves a type name to that instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BingoSpecialBallType : MonoBehaviour {
    public string typeName;
    public bool numberless;
    public bool matchColor;
    public string audio;

    private static Dictionary<string, BingoSpecialBallType> _types;

    public virtual void BallPicked() {

    }

    public virtual void NumberDaubed(BingoCardNumber num) {

    }

    public virtual GameObject CreateDaub(BingoCardNumber num) {
        return null;
    }

    public virtual void PlayAnnouncement() {
        // The base sends 1.2f as the audio event's second argument; BingoWildBallType overrides
        // this with 0f.
        if(audio != "") {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(audio, 1.2f));
        }
    }

    protected virtual void Awake() {
        if(_types == null) {
            _types = new Dictionary<string, BingoSpecialBallType>();
        }
        // `Dictionary.Add` throws if two instances share a `typeName`.
        _types.Add(typeName, this);
    }
    protected virtual void OnDestroy() {
        // Destroying any one instance drops the whole registry, not just this entry.
        _types = null;
    }
    public static BingoSpecialBallType GetType(string type) {
        // An unregistered name throws KeyNotFoundException, for example a type listed in the
        // basket with no matching object.
        return _types[type];
    }

}
