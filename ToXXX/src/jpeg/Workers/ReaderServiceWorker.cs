/*
 * AppSettings subclass that carries a few settings fields and offers loading, saving and
 * conversion to PropertyItemList. Both Load overloads and Save answer true for any input,
 * IncludeAttr gives the default ErrorCode, and PatchAttr and PublishAttr give null. A nested
 * MapperAttr builds one shared instance in its static constructor and holds a predicate slot
 * shaped like its CallOrder method.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Utils;
using Utils.Controls;
using jpeg.Lists;
using jpeg.Models;
using System.Runtime.CompilerServices;
using ToXXX.Strategies;
using ToXXX.Items;

namespace jpeg.Workers
{
    public class ReaderServiceWorker : AppSettings
    {
        #region override External
        internal int fileduration;

        internal int m_Schema;

        internal int m_Log;

        internal List<string> m_Names;

        internal bool m_Enabled;

        #endregion

        private ParamDescriptorList errorParamDescriptorList;

        #region External
        /// <summary>
        /// NoInlining keeps each of these methods as its own call frame, so the JIT does not fold
        /// it into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ErrorCode IncludeAttr(ParamDescriptorList ident, string usave)
        {
            // Returns the zero value of ErrorCode for any ident or usave, including null.
            return default(ErrorCode);
        }

        /// <summary>
        /// Answers true for any path, null or empty included, without reading it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Load(string load_path)
        {
            return true;
        }

        /// <summary>
        /// Overrides the AppSettings Load and, like the path overload, answers true on every call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Load()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InvokeAttr(bool isvalue)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetAttr(AlgoEventStrategy dispatcher)
        {
        }

        /// <summary>
        /// Returns null, not a new or copied worker, so a caller that chains on the result must
        /// check it first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReaderServiceWorker PatchAttr()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PostAttr()
        {
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Save()
        {
            return true;
        }
        #endregion


        #region  Internal
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopAttr()
        {
        }

        /// <summary>
        /// The spec argument is passed by in reference and is not read, and null comes back for
        /// every input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal PropertyItemList PublishAttr(in IniFile spec)
        {
            return null;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReaderServiceWorker()
        {
        }

        #region

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestAttr(string outputAttributeDataText)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ConnectAttr()
        {
            return true;
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ReaderServiceWorker()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }

        #region Using
        [Serializable]
        private sealed class MapperAttr
        {
            /// <summary>
            /// Single shared instance, set last in the static constructor, after the ProcItem and
            /// AttrAttrItem calls.
            /// </summary>
            public static readonly MapperAttr testsAttr;
            /// <summary>
            /// This field's Predicate&lt;ItemBase&gt; shape matches CallOrder, which answers true
            /// for every item. The shown code leaves the field null.
            /// </summary>
            public static Predicate<ItemBase> _PolicyAttr;

            [MethodImpl(MethodImplOptions.NoInlining)]
            static MapperAttr()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
                ProcItem.QueryIdentifier();
                AttrAttrItem.AddFactory();
                testsAttr = new MapperAttr();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public MapperAttr()
            {
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool CallOrder(ItemBase x)
            {
                return true;
            }
        }
        #endregion

    }
}
