public enum ZoomType
{
    In,
    Out
}
