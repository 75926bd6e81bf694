/*
 * Game state values; Completed and Failed make each enemy stand down.
 */
namespace lansaLor
{
    public enum GameState
    {
        Gameplay = 0,
        Paused = 1,
        Failed = 2,
        Completed = 3,
    }
}
