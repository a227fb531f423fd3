/*
 * An immutable pair of height and width with value equality. Two sizes with the same dimensions
 * compare equal and hash alike, so they can act as dictionary or set keys.
 */
namespace ZALLATRA.Logic.Model
{
    /// <summary>
    /// CableTray size.
    /// </summary>
    public class CableTraySize
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="height">Height.</param>
        /// <param name="width">Width.</param>
        public CableTraySize(int height, int width)
        {
            Height = height;
            Width = width;
        }

        /// <summary>
        /// Height.
        /// </summary>
        public int Height { get; }

        /// <summary>
        /// Width.
        /// </summary>
        public int Width { get; }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match. A derived instance never equals a base instance,
            // even when its dimensions are the same.
            return obj.GetType() == GetType() && Equals((CableTraySize) obj);
        }

        /// <summary>
        /// Called only after the type check, so the cast before it cannot fail.
        /// </summary>
        private bool Equals(CableTraySize other) => Height == other.Height && Width == other.Width;

        /// <inheritdoc/>
        public override int GetHashCode() => Height * 397 ^ Width;
    }
}
