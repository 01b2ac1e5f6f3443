public enum PlayState
{
    Play,
    Stop
}
