/*
 * Option sets for fills and image layout; FillGradientStyle starts at 1, so its default value 0
 * names no member.
 */
#region Using directives


#endregion

namespace LorvoTro
{
    public enum FillGradientStyle
    {
        Horizontal = 1,
        Vertical,
        ForwardDiagonal,
        BackwardDiagonal,
        Central,
    }

    public enum FillStyle
    {
        Transparent,
        Solid,
        Gradient,
        Hatch,
    }

    public enum ImageSizeMode
    {
        Centered,
        Stretched,
        Tiled,
    }
}
