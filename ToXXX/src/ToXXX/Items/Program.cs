/*
 * Entry point of the process. Main builds a CommandLineParameters list and hands the raw arguments
 * to its Run, whose result becomes the exit code.
 */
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
    internal class Program
    {
        /// <summary>
        /// WPF windows and controls must be created on a single-threaded apartment thread, so Main
        /// is marked STAThread.
        /// </summary>
        [STAThread()]
        private static int Main(string[] args)
        {
            var parameters = new CommandLineParameters();
            // The result code of the run is the process's exit code.
            return (int)parameters.Run(args);
        }

        public Program()
        {
        }

        /// <summary>
        /// Runs once, before Program is first used. It calls PostIdentifier and then CalcIdentifier
        /// twice.
        /// </summary>
        static Program()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
            ProcItem.CalcIdentifier();
        }

        private class CommandLineParameters : ParamDescriptorList
        {
            public CommandLineParameters()
            {
            }

            static CommandLineParameters()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
            }
        }
    }

}
