/// <summary>
/// Event that carries a clip name and a delay in seconds; the one-argument constructor leaves Delay
/// at 0, which BingoUISoundController treats as play immediately. GetData returns null.
/// </summary>
public class BingoPlayAudioEvent : IBingoEvent 
{
	public string SoundClip { get; set; }
    private float delay;
	public float Delay { get { return delay; } set { delay = value; }}

	public BingoPlayAudioEvent(string clipToPlay, float desiredDelay)
	{
		SoundClip = clipToPlay;
        delay = desiredDelay;
	}

	public BingoPlayAudioEvent(string clipToPlay)
	{
		SoundClip = clipToPlay;
	}

	#region IBingoEvent implementation

	string IBingoEvent.GetName (){ return "BingoPlayAudioEvent"; }

	object IBingoEvent.GetData (){ return null; }

	#endregion
}
