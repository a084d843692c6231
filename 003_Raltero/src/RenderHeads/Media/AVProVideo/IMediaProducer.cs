using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    /// <summary>
    /// Source of the player's texture. GetTextureCount returns 1, so index 0 is the only one
    /// callers use.
    /// </summary>
    public interface IMediaProducer
    {
        /// <summary>
        /// Gets the number of texture representations available for this player, currently always 1
        /// </summary>
        /// <returns>1</returns>
        int GetTextureCount();

        /// <summary>
        /// Gets a representation of the specified texture
		/// </summary>
		/// <param name="index">Index of texture</param>
		/// <returns>Texture instance, or None if an invalid index is specified</returns>
		Texture GetTexture(int index = 0);

        /// <summary>
        /// Gets a count of the number of individual frames contained in this texture, always 1
        /// </summary>
        /// <returns>1</returns>
        int GetTextureFrameCount();

        /// <summary>
        /// Indicates whether the media player supports frame count of the texture frame.
        /// </summary>
        /// <returns><c>true</c>, if texture frame count is supported, <c>false</c> otherwise.</returns>
        bool SupportsTextureFrameCount();

        /// <summary>
        /// Gets the timestamp of the texture, always 0
        /// </summary>
        /// <returns>0</returns>
        long GetTextureTimeStamp();

        /// <summary>
        /// Indicates whether the texture should be flipped for display in Unity
        /// </summary>
        /// <returns>true if should be flipped</returns>
        bool RequiresVerticalFlip();

        /// <summary>
        /// Colour transform for textures held as YpCbCr rather than RGB. It is paired with the
        /// texture from GetTexture.
        /// </summary>
        Matrix4x4 GetYpCbCrTransform();
    }
}
