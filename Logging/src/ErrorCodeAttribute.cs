using System.ComponentModel;
namespace Logging
{
    /// <summary>
    /// Specifies the description and the error level of an error code.
    /// </summary>
    public class ErrorCodeAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Backs Category; it is set only through the constructor.
        /// </summary>
        private ResultSeverity category;

        /// <summary>
        /// Gets the error level of an error code.
        /// </summary>
        public ResultSeverity Category
        {
            get => category;
            private set
            {
                category = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ErrorCodeAttribute class.
        /// </summary>
        public ErrorCodeAttribute()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ErrorCodeAttribute class with a specified description and error level.
        /// </summary>
        public ErrorCodeAttribute(string description, ResultSeverity level)
            : base(description)
        {
            this.Category = level;
        }
    }
}
