/*
 * Shows meta progress with a Spine clip that is scrubbed by hand and a flag that climbs a pole.
 * The clip's time is kept in _currTime. Each UpdateProgress call advances it from where the last
 * call stopped to Duration times the new fraction, moving the flag along with it, and then starts
 * a reward skeleton picked by fraction band. Clips are applied directly through Apply and
 * UpdateWorldTransform, and setup waits until the progression skeleton exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoProgressbarView : VBSceneView
  {
    public SkeletonAnimation _progressionSkeletonAnimation;
    public SkeletonAnimation _tokensSkeletonAnimation;
    public SkeletonAnimation _sfxSkeletonAnimation;

    //Progress bar skeleton ref
    public SkeletonAnimation _10kSkeletonAnimation;
    public SkeletonAnimation _20kSkeletonAnimation;
    public SkeletonAnimation _30kSkeletonAnimation;
    public SkeletonAnimation _40kSkeletonAnimation;
    public SkeletonAnimation _50kSkeletonAnimation;

    private Spine.Animation _progressionAnimClip;
    private Spine.Animation _tokensAnimClip;
    private float _currTime;
    private float _lastTime;
    private float _progressPercentage;

    private float _poleRefInitPos;
    private float _flagInitPos;
    private float _flagAnimDuration;
    private Vector3 _flagStartPos;
    private Vector3 _flagEndPos;

    public RectTransform pole;
    public GameObject flag;

    public Text bingosText;
    private Coroutine _tokensAnimCoroutine;

    private bool _isAnimInitialized = false;
    public override bool InitView()
    {
      base.InitView();

      if (!_isAnimInitialized)
        InitAnim();

      return true;
    }

    private void InitAnim()
    {
      // Without a skeleton nothing is set and the flag stays false, so UpdateProgress tries again.
      if (_progressionSkeletonAnimation.skeleton != null)
      {
        _progressionAnimClip = _progressionSkeletonAnimation.skeleton.Data.FindAnimation("Meter Progression");
        _tokensAnimClip = _tokensSkeletonAnimation.skeleton.Data.FindAnimation("Tokens");

        if (flag != null)
        {
          _flagStartPos = flag.GetComponent<RectTransform>().localPosition;
          _flagEndPos = flag.GetComponent<RectTransform>().localPosition;
          // The pole's y minus half its height; with y 0 and height 200 this base is -100.
          _poleRefInitPos = pole.localPosition.y - pole.rect.height / 2;
          _flagInitPos = flag.GetComponent<RectTransform>().localPosition.y;
          _flagAnimDuration = 0;
        }

        _currTime = 0;
        _isAnimInitialized = true;
      }
    }

    public void PlayTokensAnim()
    {
      if (_tokensAnimClip != null)
      {
        if (_tokensAnimCoroutine != null)
        {
          StopCoroutine(_tokensAnimCoroutine);
          // Applying time 0 puts a stopped clip back at its start pose before it restarts.
          _tokensAnimClip.Apply(_tokensSkeletonAnimation.skeleton, 0, 0, false, null);
        }

        _tokensAnimCoroutine = StartCoroutine(PlayClip(_tokensAnimClip, _tokensSkeletonAnimation.skeleton));
      }
    }

    private IEnumerator PlayClip(Spine.Animation animClip, Spine.Skeleton skeleton)
    {
      float time = 0;
      float lastTime = 0;
      // Plays once from 0 to Duration at frame rate; the last frame can pass Duration by up to one
      // deltaTime.
      while(time < animClip.Duration)
      {
        time += Time.deltaTime;
        animClip.Apply(skeleton, lastTime, time, false, null);
        skeleton.UpdateWorldTransform();
        lastTime = time;
        yield return null;
      }
      yield return null;
    }

    public void UpdateMetaBingoCount(int count)
    {
      bingosText.text = count.ToString();
    }

    public void UpdateProgress(float percentage)
    {
      if (!_isAnimInitialized)
        InitAnim();

      // The new flag move starts where the previous one ended.
      _lastTime = _currTime;
      _flagStartPos = _flagEndPos;

      _progressPercentage = percentage;

      if (_progressPercentage >= 1)
      {
        _progressPercentage = 1;
        _tokensSkeletonAnimation.gameObject.SetActive(false);
      }

      // With base -100, height 200 and fraction 0.6, the target y is 20.
      float flagEndPos = _poleRefInitPos + (pole.rect.height * _progressPercentage);

      if (flag != null)
        _flagEndPos = new Vector3(flag.GetComponent<RectTransform>().localPosition.x, flagEndPos, flag.GetComponent<RectTransform>().localPosition.z);

      // A target below the flag's starting height keeps the flag where it is.
      if (flagEndPos < _flagInitPos)
        _flagEndPos = _flagStartPos;

      // Clip time for this fraction: a 2 s clip at 0.6 gives 1.2 s, and if _currTime was 0.8 the
      // flag gets 0.4 s to move.
      float dTime = (_progressionAnimClip.Duration / 1) * (_progressPercentage);
      // Time left to play from the previous target up to the new one.
      _flagAnimDuration = dTime - _currTime;

      // Checks the raw argument. Zero rewinds the clip to its start without a coroutine and leaves
      // the flag where it is.
      if (percentage == 0)
      {
        _currTime = 0;
        _progressionAnimClip.Apply(_progressionSkeletonAnimation.skeleton, 0, 0, false, null);
        return;
      }

      StartCoroutine(UpdateAnimProgress());
    }

    private IEnumerator UpdateAnimProgress()
    {
      float dTime = (_progressionAnimClip.Duration / 1) * (_progressPercentage);
      // If the target is not past _currTime the loop doesn't run, and only the reward step below
      // applies.
      while (_currTime < dTime)
      {
        _lastTime = _currTime;

        _currTime += Time.deltaTime;

        if (_currTime > dTime)
          _currTime = dTime;

        _progressionAnimClip.Apply(_progressionSkeletonAnimation.skeleton, _lastTime, _currTime, false, null);
        _progressionSkeletonAnimation.skeleton.UpdateWorldTransform();
        // The lerp factor rises from 0 to 1 as _currTime nears dTime; with dTime 1.2, a duration
        // of 0.4 and _currTime 1.0 it is 0.5.
        if (flag != null)
          flag.GetComponent<RectTransform>().localPosition = Vector3.Lerp(_flagStartPos, _flagEndPos, 1 - (dTime - _currTime) / _flagAnimDuration);

        yield return null;
      }

      // Only one band fires, in steps of 0.2. A fraction of 0.6 starts the 30k skeleton, and 1 or
      // more starts the 50k, tokens and sfx skeletons. Setting timeScale to 1 only lets each
      // skeleton resume its own playback.
      _currTime = dTime;

      //Reward Animation
      if (_progressPercentage >= 0.2f && _progressPercentage < 0.4f)
      {
        _10kSkeletonAnimation.timeScale = 1;
      }
      else if (_progressPercentage >= 0.4f && _progressPercentage < 0.6f)
      {
        _20kSkeletonAnimation.timeScale = 1;
      }
      else if (_progressPercentage >= 0.6f && _progressPercentage < 0.8f)
      {
        _30kSkeletonAnimation.timeScale = 1;
      }
      else if (_progressPercentage >= 0.8f && _progressPercentage < 1.0f)
      {
        _40kSkeletonAnimation.timeScale = 1;
      }
      else if (_progressPercentage >= 1.0f)
      {
        _50kSkeletonAnimation.timeScale = 1;
        _tokensSkeletonAnimation.timeScale = 1;
        _sfxSkeletonAnimation.timeScale = 1;
      }
    }
  }
}
