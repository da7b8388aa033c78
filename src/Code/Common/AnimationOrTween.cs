namespace AnimationOrTween
{
    /// <summary>
    /// What should happen when the disable condition is satisfied
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Values 1 and -1 equal Direction.Forward and Direction.Reverse, so a cast direction
        /// compares directly.
        /// </summary>
        DoNotDisable = 0,
        DisableAfterForward = 1,
        DisableAfterReverse = -1,
    }

    /// <summary>
    /// What should happen when its time to enable the game object
    /// </summary>

    public enum EnableCondition
    {
        DoNothing,
        EnableThenPlay,
    }

    /// <summary>
    /// Direction that the tween will play currently in.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
