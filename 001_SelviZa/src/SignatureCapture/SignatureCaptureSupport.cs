using System;

namespace SelviZa.SignatureCapture
{
    /// <summary>
    /// Utility to provide the support for Stroke Cap Type
    /// </summary>
    public enum StrokeCap
    {
        /// <summary>
        /// Values are implicit, from 0 upward in listed order, so reordering members changes their
        /// numbers.
        /// </summary>
        Round,
        Butt,
        Square
    }

    /// <summary>
    /// Utility to provide the support for Stroke Join Type
    /// </summary>
    public enum StrokeJoin
    {
        Round,
        Miter,
        Bevel
    }

    /// <summary>
    /// Utility to provide the support for Stroke Style Type
    /// </summary>
    public enum StrokeStyle
    {
        Stroke,
        Fill,
        FillAndStroke
    }
}
