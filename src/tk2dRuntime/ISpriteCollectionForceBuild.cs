namespace tk2dRuntime
{
    /// <summary>
    /// Defines the interface used by non-editor code, to ensure that a given sprite collection is
    /// fully updated before being used. This is required when changing from one scene to another.
    /// </summary>
    public interface ISpriteCollectionForceBuild
    {
        /// <summary>
        /// Check if this overrider uses the given sprite collection. Please note this should be a
        /// check to see which sprite collection is *being used*, not which sprite collection will
        /// be used once this has been updated.
        /// </summary>
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);

        /// <summary>
        /// Forces this override to be updated.
        /// </summary>
        void ForceBuild();
    }
}
