/*
 * An immutable description of one promotion: id, enabled flag, priority, an active window from
 * From to To, an action, a tag, and textures keyed by image type. Every value is assigned exactly
 * as passed, with no checks between fields. The dictionary and textures are held by reference, so
 * whoever built them can still change their contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Frame.Purchases
{
    public class Promotion
    {
        public readonly string Id;
        public readonly bool Enabled;
        public readonly int Priority;
        public readonly DateTime From;
        public readonly DateTime To;
        public readonly PromoAction Action;
        public readonly Dictionary<ImageType, Texture2D> Images;
        public readonly string Tag;

        public Promotion(
            string id, 
            bool enabled, 
            int priority, 
            DateTime from, 
            DateTime to, 
            PromoAction action, 
            Dictionary<ImageType, Texture2D> images,
            string tag
            )
        {
            Id = id;
            Enabled = enabled;
            Priority = priority;
            From = from;
            To = to;
            Action = action;
            Images = images;
            Tag = tag;
        }
    }
}
