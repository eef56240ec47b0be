namespace jpeg.Annotations
{
    /// <summary>
    /// Has no named members, so any value of this type comes from a cast.
    /// </summary>
    public enum VisitorInterceptorAnnotation
    {
    }
}
