/*
 * Converter subclass whose overrides report fixed results: IsCancelling answers true,
 * GetPagesCount gives zero pages, GetAttachments gives no files, and each ErrorCode is the default
 * value. The hooks for waiting, abnormal exit and task exit take their arguments and do nothing.
 * The nested DispatcherAttr builds one shared instance in its static constructor and holds
 * delegate slots typed to match its two conversion methods.
 */
using jpeg.Lists;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ToXXX.Serialization;
using ToXXX.Stages;
using TaskProcessor.Tracing;
using ToXXX.Items;
using TaskProcessor.Communicator;
using Utils;

namespace ToXXX.Strategies
{
    public class AlgoEventStrategy : Converter
    {
        #region Internal
        private ParamDescriptorList settingParamDescriptorList;

        private int m_Schema;

        private int manager;
        #endregion

        #region Actions
        /// <summary>
        /// Accepts any list, null included, and always answers true.
        /// </summary>
        public bool CallParameter(ParamDescriptorList param_list)
        {
            return true;
        }

        /// <summary>
        /// Answers true on every call, independent of any state of the instance.
        /// </summary>
        protected override bool IsCancelling()
        {
            return true;
        }

        protected override void OnWaitForTL()
        {

        }
        /// <summary>
        /// Called when abnormal
        /// </summary>
        protected override void OnAbnormalExit(ErrorCode code, string info)
        {
        }

        /// <summary>
        /// Callback on Task Exit
        /// </summary>
        protected override void OnCallback(string root_path)

        {
        }

        protected void PrepareParameter(string source_path)

        {
        }

        #endregion

        #region Internal
        internal ErrorCode ValidateParameter(List<Consumer> consumer_list)
        {
            // Returns the zero value of ErrorCode for any list, including a null or empty one.
            return default(ErrorCode);
        }
        #endregion

        #region Override External

        /// <summary>
        /// GetAttachments
        /// </summary>
        public override ErrorCode GetAttachments(string password, string bookmark, out List<Utils.Archive.Entry> files, in List<string> passwords)
        {
            // The out parameter must be assigned on every path, and here it is null, not an empty
            // list, so callers must check it before enumerating.
            files = null;
            return default(ErrorCode);
        }

        /// <summary>
        /// GetPagesCount
        /// </summary>
        public override ErrorCode GetPagesCount(string fileName, string password, out int count, bool countAll, bool isAsset, List<string> changes)
        {
            // Reports zero pages for any file, and count is set on every path.
            count = 0;
            return default(ErrorCode);
        }
        #endregion

        public AlgoEventStrategy()
        {
        }

        /// <summary>
        /// Runs once, before the first use of AlgoEventStrategy. It calls ProcItem.PostIdentifier
        /// and then CalcIdentifier.
        /// </summary>
        static AlgoEventStrategy()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }

        [Serializable]
        private sealed class DispatcherAttr
        {
            /// <summary>
            /// Single shared instance, assigned last in the static constructor, after the ProcItem
            /// and AttrAttrItem calls.
            /// </summary>
            public static readonly DispatcherAttr m_StructAttr;
            /// <summary>
            /// This field's Func&lt;Consumer, string&gt; shape matches PrepareOrder, and
            /// m_PoolAttr's Func&lt;string, Consumer&gt; matches ValidateOrder. The shown code
            /// leaves both null.
            /// </summary>
            public static Func<Consumer, string> m_ReponseAttr;
            public static Func<string, Consumer> m_PoolAttr;

            static DispatcherAttr()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
                ProcItem.QueryIdentifier();
                AttrAttrItem.AddFactory();
                m_StructAttr = new DispatcherAttr();
            }

            public DispatcherAttr()
            {
            }

            internal string PrepareOrder(Consumer x)
            {
                return null;
            }

            internal Consumer ValidateOrder(string x)
            {
                return null;
            }
        }
    }
}
