namespace Logging
{
    public static class OverlayOptionsExtensions
    {
        /// <summary>
        /// A new T with every field copied from options through Assign.
        /// </summary>
        public static T CloneAs<T>(this OverlayOptions options) where T : OverlayOptions, new()
        {
            T clone = new T();
            clone.Assign(options);
            return clone;
        }
    }
}
