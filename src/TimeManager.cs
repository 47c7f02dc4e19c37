public static class TimeManager
{
    // The game's time scale; 0 while paused.
    public static float scale = 1;
}
