using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Interface implemented by any object that should be navigated to
    /// on a path terrain.
    /// </summary>
    public interface INavTarget
    {
        /// <summary> 
        /// Given an (x,z) position, of a navigable target, return a valid
        /// goal position on the path terrain to navigate to. This is some
        /// what arbitrary and its up to the implementation to decide what
        /// constitutes a valid position for any given object.
        /// </summary>
        /// <returns></returns>
        Vector3 GetNavTargetPosition();
    }
}
