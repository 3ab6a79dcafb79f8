/*
 * Enums for bitmap placement and scaling, where two stretch names are aliases.
 */
namespace LorvaVia.Utils
{
    public enum BitmapAlignment
    {
        Start,
        Center,
        End
    }

    public enum BitmapStretch
    {
        None,
        Fill,
        Uniform,
        UniformToFill,

        /// <summary>
        /// AspectFit equals Uniform (2) and AspectFill equals UniformToFill (3).
        /// </summary>
        AspectFit = Uniform,
        AspectFill = UniformToFill
    }
}
