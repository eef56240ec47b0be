/*
 * Adapts a WPF RichTextBox to IEditor and, when constructed, subscribes to scrolling of the box's
 * vertical scroll bar. The IEditor members shown return null or 0, or do nothing.
 */
using System.Windows.Controls;

using TaskProcessor.Tasking;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace jpeg.Composer
{
    public class RichTextBoxEditor : IEditor
    {
        RichTextBox rtf;
        private TextRange mystery;

        public RichTextBoxEditor(RichTextBox txt)
        {
            rtf = txt;
            // FindName only finds PART_VerticalScrollBar once the control template has been
            // applied. A null result makes the next line throw NullReferenceException, and a part
            // of another type makes the cast throw InvalidCastException.
            ScrollBar verticalScrollBar = (ScrollBar)rtf.Template.FindName("PART_VerticalScrollBar", rtf);
            verticalScrollBar.Scroll += VerticalScrollBar_Scroll;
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

        public void QueryInitializer(int start_offset, int end_offset)
        {
        }
        /// <summary>
        /// Taking RoutedEventArgs lets this method bind to the ScrollBar.Scroll event, whose
        /// ScrollEventArgs derive from it.
        /// </summary>
        private void VerticalScrollBar_Scroll(object send, RoutedEventArgs ret)
        {
        }

        public void Replace(int start, int length, string ReplaceWith)
        {
        }
        static TextPointer ManageParameter(TextPointer pos, int start_vis)
        {
            return null;
        }

        private static int SortParameter(TextPointer value, TextPointer cfg)
        {
            return 0;
        }

        static RichTextBoxEditor()
        {
            ToXXX.Items.ProcItem.PostIdentifier();
            ToXXX.Items.ProcItem.CalcIdentifier();
        }
    }

}
