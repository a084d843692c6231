/*
 * Plays or stops pfx only when pfxEnabled crosses zero. Because _playing starts true, a pfxEnabled
 * of 0 stops the system on the first frame.
 */
using UnityEngine;

public class PfxAnimation : MonoBehaviour
{

    bool _playing = true;
    public ParticleSystem pfx;

    public float pfxEnabled;

    // Update is called once per frame
    void Update()
    {
        bool newPlaying = pfxEnabled > 0.0f;
        if (_playing != newPlaying) {
            if(newPlaying) {
                pfx.Play();
            } else {
                pfx.Stop();
            }
            _playing = newPlaying;
        }
    }
}
