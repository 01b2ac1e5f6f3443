/// <summary>
/// A zoomable object with no extra behaviour: zooming only steps its size and scale.
/// </summary>
public class CommonOperation : Operation
{
    public override void OnZoom(ZoomType zoomType)
    {
        Zoom(zoomType);
    }
}
