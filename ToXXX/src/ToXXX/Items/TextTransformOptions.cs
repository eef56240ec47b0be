namespace ToXXX.Items
{
    /// <summary>
    /// The three kinds of view options that the visibility converters read.
    /// </summary>
    public class TextTransformOptions
    {
        public bool IncludeParameter;
        public bool UseClassVisibility;
    }

    public class DefiningPolicy
    {
        public bool IncludeParameter;
        public bool UseClassVisibility;
    }

    public class AttributeView
    {
        public bool IncludeParameter;
        public bool UseClassVisibility;
    }
}
