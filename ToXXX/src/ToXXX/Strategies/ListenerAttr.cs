/*
 * Declares an abstract installer base whose service and page members here return fixed values.
 * Each bool method returns true, each int, string, share-mode and ErrorCode method returns the
 * default of its type, and each void method returns at once. The virtual DestroyInitializer,
 * VisitInitializer and CustomizeInitializer let derived installers add their own behaviour. The
 * nested ResolverPrinterExpression is the type VisitInitializer takes first. Both types' static
 * constructors call ProcItem.PostIdentifier and then ProcItem.CalcIdentifier.
 */
using global::jpeg;
using global::Utils;
using global::jpeg.Composer;
using global::jpeg.Lists;
using global::ToXXX.Serialization;
using global::System.Runtime.Serialization;
using global::System.Runtime.InteropServices;
using global::System.Collections;
using global::System.Runtime.CompilerServices;
using global::ToXXX.Items;
using global::System;
using global::System.Linq;
using TKeyList = global::System.Collections.Generic.IEnumerator<decimal>;
using TCheckArg = global::System.Collections.Generic.IEnumerator<bool>;
using global::System.Collections.Generic;
using global::ToXXX.Strategies;
using element = global::System.Double;
using global::Utils.Gfx;
using global::System.Diagnostics;
using global::Utils.Measurement;
using unit = global::Logging.UnitConverter.MeasureUnit;

namespace ToXXX.Strategies
{
    public abstract partial class ListenerAttr : InstallInfo
    {

        [SpecialName]
        internal UserResourceShareMode NewService()
        {
            // Returns the default share mode. CustomizeService and DestroyService keep nothing, so
            // VerifyService returns this same default after either is called.
            return default(UserResourceShareMode);
        }

        [SpecialName]
        internal void DestroyService(UserResourceShareMode ident)
        {
        }

        [SpecialName]
        internal UserResourceShareMode VerifyService()
        {
            return default(UserResourceShareMode);
        }

        [SpecialName]
        internal void CustomizeService(UserResourceShareMode last)
        {
        }

        [SpecialName]
        internal bool SearchService()
        {
            return true;
        }

        [SpecialName]
        internal bool RevertService()
        {
            return true;
        }

        [SpecialName]
        internal bool ChangePage()
        {
            return true;
        }

        [SpecialName]
        internal bool ForgotPage()
        {
            return true;
        }

        [SpecialName]
        internal bool SetupPage()
        {
            return true;
        }

        [SpecialName]
        public int PushPage()
        {
            // Returns 0, as ExcludePage and PreparePage also do, so the three int page methods
            // always give equal results.
            return default(int);
        }

        [SpecialName]
        public int ExcludePage()
        {
            return default(int);
        }

        [SpecialName]
        public bool ListPage()
        {
            return true;
        }

        [SpecialName]
        public int PreparePage()
        {
            return default(int);
        }

        [SpecialName]
        protected void ValidatePage(int index_res)
        {
        }

        /// <summary>
        /// Always returns the default ErrorCode. None of the flags, the name or either share mode changes
        /// the result.
        /// </summary>
        public ErrorCode CancelService(bool isvalue, bool ispred, string serv, UserResourceShareMode ivk2, UserResourceShareMode attr3, bool setconnection4)
        {
            return default(ErrorCode);
        }

        /// <summary>
        /// Virtual, so a derived installer can supply its own teardown. The base version ignores
        /// the logger and all flags and returns the default ErrorCode.
        /// </summary>
        public virtual ErrorCode DestroyInitializer(LogWriter info, bool isselection, bool extractrole, string caller2, UserResourceShareMode cust3, UserResourceShareMode ivk4, bool info5reguired)
        {
            return default(ErrorCode);
        }

        /// <summary>
        /// An out parameter must be assigned on every path, so res is set to null. Callers of this
        /// base version get true with a null string, and an override must assign res before each
        /// return.
        /// </summary>
        protected virtual bool VisitInitializer(ResolverPrinterExpression last, FileLogger counter, out string res)
        {
            res = null;
            return true;
        }

        /// <summary>
        /// The ref key comes back exactly as passed, so the caller's InstallInfoData is unchanged
        /// after this base version.
        /// </summary>
        public override void OnSave_InstallInfoData(ref InstallInfoData key, IniFile cust)
        {
        }

        public virtual void CustomizeInitializer(bool isinit, string map, string tag)
        {
        }

        /// <summary>
        /// Sets reference to null and then returns the default ErrorCode, so a caller that reads
        /// reference must handle null.
        /// </summary>
        public ErrorCode SelectService(out string reference)
        {
            reference = null;
            return default(ErrorCode);
        }

        private void CheckService(ref ReaderProduct task)
        {
        }

        private string MapService()
        {
            return default(string);
        }

        /// <summary>
        /// Runs once, before the first static or instance use of ListenerAttr. The nested type has
        /// its own static constructor, which runs on that type's first use.
        /// </summary>
        static ListenerAttr()
        {
            ProcItem.PostIdentifier();
            ProcItem.CalcIdentifier();
        }
        
        public class ResolverPrinterExpression : AppSettings
        {

            /// <summary>
            /// Neither isinstance nor second is kept, so construction does only what the
            /// AppSettings base constructor does.
            /// </summary>
            public ResolverPrinterExpression(bool isinstance, string second)
            {
            }

            static ResolverPrinterExpression()
            {
                ProcItem.PostIdentifier();
                ProcItem.CalcIdentifier();
            }
        }
    }
}
