using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Represents a height map where 2D world positions can be converted
    /// into 3D world locations.
    /// </summary>
    /// <remarks>
    /// Note: The height values presented by implementations of this interface
    /// should be static. Dynamic updating to the height of a given 2D position
    /// is not currently supported.
    /// </remarks>
    public interface IHeightmap
    {
        /// <summary>
        /// Given an (x, z) point in world space, get me the actual height or
        /// y value of that point on the heightmap.
        /// </summary>
        /// <param name="position"> A world-space position, though its height
        ///                         height value (y) is ignored. </param>
        /// <returns> The height of the point on the heightmap. </returns>
        float SampleHeight(Vector3 position);
    }
}
