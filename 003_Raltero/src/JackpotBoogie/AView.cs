/*
 * Abstract Unity MonoBehaviour base for IView types, leaving visibility state and showing or
 * hiding to subclasses.
 */
namespace JackpotBoogie
{
    using System;
    using Raltero.Slots.ABTest;
    using UnityEngine;
    using Zenject;

    [Serializable]
    public abstract class AView : MonoBehaviour, IView
    {
        public abstract bool IsVisible { get; }
        public abstract void Show();
        public abstract void Hide();
    }
}
