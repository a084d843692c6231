namespace Scripts.Raltero.Slots.Animation
{
     /// <summary>
/// Flags defining TWEEN easing types
/// </summary>
public enum EaseType
{
    /// <summary>Easing equation function for a simple linear tweening, with no easing.</summary>
    Linear,

    /// <summary>Easing equation function for a quadratic (t^2) easing in: accelerating from zero velocity.</summary>
    QuadIn,
    /// <summary>Easing equation function for a quadratic (t^2) easing out: decelerating to zero velocity.</summary>
    QuadOut,
    /// <summary>Easing equation function for a quadratic (t^2) easing in/out: acceleration until halfway, then deceleration.</summary>
    QuadInOut,

    /// <summary>Easing equation function for a cubic (t^3) easing in: accelerating from zero velocity.</summary>
    CubicIn,
    /// <summary>Easing equation function for a cubic (t^3) easing out: decelerating to zero velocity.</summary>
    CubicOut,
    /// <summary>Easing equation function for a cubic (t^3) easing in/out: acceleration until halfway, then deceleration.</summary>
    CubicInOut,

    /// <summary>Easing equation function for a quartic (t^4) easing in: accelerating from zero velocity.</summary>
    QuartIn,
    /// <summary>Easing equation function for a quartic (t^4) easing out: decelerating to zero velocity.</summary>
    QuartOut,
    /// <summary>Easing equation function for a quartic (t^4) easing in/out: acceleration until halfway, then deceleration.</summary>
    QuartInOut,

    /// <summary>Easing equation function for a quintic (t^5) easing in: accelerating from zero velocity.</summary>
    QuintIn,
    /// <summary>Easing equation function for a quintic (t^5) easing out: decelerating to zero velocity.</summary>
    QuintOut,
    /// <summary>Easing equation function for a quintic (t^5) easing in/out: acceleration until halfway, then deceleration.</summary>
    QuintInOut,

    /// <summary>Easing equation function for a sinusoidal (sin(t)) easing in: accelerating from zero velocity.</summary>
    SineIn,
    /// <summary>Easing equation function for a sinusoidal (sin(t)) easing out: decelerating to zero velocity.</summary>
    SineOut,
    /// <summary>Easing equation function for a sinusoidal (sin(t)) easing in/out: acceleration until halfway, then deceleration.</summary>
    SineInOut,

    /// <summary>Easing equation function for an exponential (2^t) easing in: accelerating from zero velocity.</summary>
    ExpoIn,
    /// <summary>Easing equation function for an exponential (2^t) easing out: decelerating to zero velocity.</summary>
    ExpoOut,
    /// <summary>Easing equation function for an exponential (2^t) easing in/out: acceleration until halfway, then deceleration.</summary>
    ExpoInOut,

    /// <summary>Easing equation function for a circular (sqrt(1-t^2)) easing in: accelerating from zero velocity.</summary>
    CircIn,
    /// <summary>Easing equation function for a circular (sqrt(1-t^2)) easing out: decelerating to zero velocity.</summary>
    CircOut,
    /// <summary>Easing equation function for a circular (sqrt(1-t^2)) easing in/out: acceleration until halfway, then deceleration.</summary>
    CircInOut,

    /// <summary>Easing equation function for a back (overshooting cubic easing: (s+1)*t^3 - s*t^2) easing in: accelerating from zero velocity.</summary>
    BackIn,
    /// <summary>Easing equation function for a back (overshooting cubic easing: (s+1)*t^3 - s*t^2) easing out: decelerating to zero velocity.</summary>
    BackOut,
    /// <summary>Easing equation function for a back (overshooting cubic easing: (s+1)*t^3 - s*t^2) easing in/out: acceleration until halfway, then deceleration.</summary>
    BackInOut,

    /// <summary>Easing equation function for an elastic (exponentially decaying sine wave) easing in: accelerating from zero velocity.</summary>
    ElasticIn,
    /// <summary>Easing equation function for an elastic (exponentially decaying sine wave) easing out: decelerating to zero velocity.</summary>
    ElasticOut,
    /// <summary>Easing equation function for an elastic (exponentially decaying sine wave) easing in/out: acceleration until halfway, then deceleration.</summary>
    ElasticInOut,

    /// <summary>Easing equation function for a bounce (exponentially decaying parabolic bounce) easing in: accelerating from zero velocity.</summary>
    BounceIn,
    /// <summary>Easing equation function for a bounce (exponentially decaying parabolic bounce) easing out: decelerating to zero velocity.</summary>
    BounceOut,
    /// <summary>Easing equation function for a bounce (exponentially decaying parabolic bounce) easing in/out: acceleration until halfway, then deceleration.</summary>
    BounceInOut
}
}
