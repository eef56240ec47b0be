/*
 * Adapts a WPF TextBox to IEditor by holding the box it was given. Every IEditor member shown
 * returns null or 0, or does nothing, whatever the text holds.
 */
using System.Windows.Controls;
using jpeg.Composer;
using ToXXX.Items;

namespace ToXXX.Definitions
{
    public class TextBoxEditor : IEditor
    {
        private TextBox target;

        public TextBoxEditor(TextBox txt)
        {
            target = txt;
        }

        public string CalcInitializer()
        {
            return null;
        }

        public int StopInitializer()
        {
            return 0;
        }

        public int InterruptInitializer()
        {
            return 0;
        }

        public void DeleteInitializer()
        {
        }

        public void InitInitializer()
        {
        }

        public void QueryInitializer(int start, int len)
        {
        }

        public void Replace(int start, int length, string ReplaceWith)
        {
        }

        /// <summary>
        /// Runs once, before the first instance or static member is used. It calls
        /// ProcItem.PostIdentifier and then CalcIdentifier.
        /// </summary>
        static TextBoxEditor()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
    }
}
