/*
 * Declares an iris service that is instantiated once, then opened or closed, optionally at a speed
 * and a screen position, or hidden. It exposes matching requested events for listeners, and
 * IrisMethod lists Instantiate, Open, Close and Hide.
 */
using System;
using UnityEngine;

namespace Raltero.Modules.UI.Iris {
  public interface IUIIrisService {
    event Action OpenRequested;
    event Action CloseRequested;
    event Action HideRequested;
    void InstantiateIris();
    void Open();
    void Close();
    void Open(float speed);
    void Close(float speed);
    void Open(Vector2 screenPosition);
    void Close(Vector2 screenPosition);
    void Open(float speed, Vector2 screenPosition);
    void Close(float speed, Vector2 screenPosition);
    void Hide();
  }
  
  public enum IrisMethod {
    Instantiate,
    Open,
    Close,
    Hide
  }
}
