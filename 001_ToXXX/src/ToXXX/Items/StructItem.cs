using Utils.Controls;
using Utils;
using TaskProcessor.Tasking;
using TaskProcessor.Tracing;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using TaskProcessor;
using jpeg.Lists;

namespace ToXXX.Items
{
    internal class StructItem
    {
        [STAThread()]
        private static int Main(string[] tmp)
        {
            var tester = new MapAttrMock();
            // The result of FindConsumer is cast to int to form the return value.
            return (int)tester.FindConsumer(tmp);
        }

        public StructItem()
        {
        }

        static StructItem()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
            // CalcIdentifier runs twice here, after PostIdentifier.
            ProcItem.CalcIdentifier();
        }

        private class MapAttrMock : ParamDescriptorList
        {
            public MapAttrMock()
            {
            }

            static MapAttrMock()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
            }
        }
    }

}
