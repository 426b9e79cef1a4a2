/// <summary>
/// One touch handed to the multi-touch handlers: position and finger.
/// </summary>
public struct STouchData
{
    public float x;
    public float y;
    public int fingerId;
}
