/*
 * Holds a phone rectangle and a tablet rectangle, plus the aspect threshold used to choose between
 * them. Both rectangles are serialized as x/y offsets from this object's position. Width, height,
 * rotation, scale and z are never involved in the conversion. Moving the object therefore moves
 * both frames, and the setters and getters round-trip while it stays put.
 */
using UnityEngine;

namespace Frame.Render
{
    public class OrthograficCameraFrame : MonoBehaviour
    {
        [Tooltip("Use to decide if the screen is a phone or a tablet.\n If the aspect ratio is smaller that this value, is a tablet.\n - 4:3 = 1.33\n - 16:9 = 1.77\n - 18:9 = 2")]
        public float AspectRatioThreshold = 1.4f;

        [SerializeField] private Rect phoneFrame;
        [SerializeField] private Rect tabletFrame;

        public Rect PhoneFrame => LocalToWorld(phoneFrame);
        public Rect TabletFrame => LocalToWorld(tabletFrame);


        /// <summary>
        /// Takes a world rectangle and stores it relative to the current position, so it follows
        /// the object from then on.
        /// </summary>
        public void SetTabletFrame(Rect worldRect)
        {
            tabletFrame = WorldToLocal(worldRect);
        }

        public void SetPhoneFrame(Rect worldRect)
        {
            phoneFrame = WorldToLocal(worldRect);
        }

        /// <summary>
        /// The frames are stored as positions local to this object and are offset by its position to get world positions.
        /// </summary>
        private Rect LocalToWorld(Rect localRect)
        {
            var worldRect = localRect;
            var center = transform.position;
            worldRect.x += center.x;
            worldRect.y += center.y;
            return worldRect;
        }
        
        /// <summary>
        /// The exact inverse of LocalToWorld: it subtracts the object's x and y.
        /// </summary>
        private Rect WorldToLocal(Rect worldRect)
        {
            var localRect = worldRect;
            var center = transform.position;
            localRect.x -= center.x;
            localRect.y -= center.y;
            return localRect;
        }
    }
}
