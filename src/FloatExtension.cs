/// <summary>
/// float.AsFloat(), handing on to MathfExpand.AsFloat.
/// </summary>
public static class FloatExtension
{
    public static float AsFloat(this float num)
    {
        return MathfExpand.AsFloat(num);
    }
}
