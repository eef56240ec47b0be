namespace jpeg.Composer
{
    /// <summary>
    /// A text editor that find and replace work on: its text, the selection and a replace.
    /// </summary>
    public interface IEditor
    {
        string CalcInitializer();

        int StopInitializer();

        int InterruptInitializer();

        void DeleteInitializer();

        void InitInitializer();

        void QueryInitializer(int start, int length);

        void Replace(int start, int length, string ReplaceWith);
    }
}
